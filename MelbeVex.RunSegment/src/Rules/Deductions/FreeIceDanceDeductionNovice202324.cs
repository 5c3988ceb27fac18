/*
 * Builds the 2023-24 free-dance deduction rules for the same ice dance levels as the 2020-21 set,
 * with every rule at 0.5. It matches that set entry for entry, except that it has no Aggapment
 * rule. The constructor assigns the list to the inherited Deductions property and gives the same
 * segment to every rule.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// Same category and level flags as the 2020-21 free-dance class, so both classes carry
    /// identical tags.
    /// </summary>
    [FreeSkating(CategoryType.IceDance, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult | CategoryLevel.MixedAge)]
    public class FreeIceDanceDeductionNovice202324 : GeneralDeduction
    {
        public FreeIceDanceDeductionNovice202324(Segment segment)
        {
            // MusicRequirementViolation is the only majority rule with a trailing 2; the other two
            // end in 1.
            this.Deductions = new List<SegmentDeductionRule>
            {
                new SegmentDeductionRule(segment, DeductionType.TimeVariationStart, 7, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.CostumeUnacceptable, 2, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.MusicManipulation, 4, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.Falls, 1, 0.5M),

                new SegmentDeductionRule(segment, DeductionType.InvalideGarmentAdvancedNoviceAbove, 11, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.LessRequired, "0 -0.5 -1 -1.5", 3, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.TimeLimitLessThan5s, 13, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.TimeLimitMoreThan10s, 9, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.UnderrotOver1QuarterShortProgram, 6, 0.5M),

                new SegmentDeductionRule(segment, MajorityDeductionType.CostumePropViolation, 0, 0.5M, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.MusicRequirementViolation, 8, 0.5M, 2),
                new SegmentDeductionRule(segment, MajorityDeductionType.ViolationOfChoreographyRestriction, 12, 0.5M, 1)
            };
        }
    }
}
