/*
 * Builds the 2025-26 pattern dance deduction rules for the same ice dance levels as the earlier
 * pattern dance sets. It is the 2023-24 pattern dance list with ViolationOfChoreographyRestriction
 * added as a third majority rule. That gives thirteen entries, every one at 0.5.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// Masters is included here, as in the other pattern dance classes.
    /// </summary>
    [PatternDance(CategoryType.IceDance, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult | CategoryLevel.MixedAge | CategoryLevel.Masters)]
    public class PatternDanceIceDanceDeductionNovice202526 : GeneralDeduction
    {
        public PatternDanceIceDanceDeductionNovice202526(Segment segment)
        {
            // This is the only one of these rule sets that has both InadquatePrograme (10) and
            // ViolationOfChoreographyRestriction (12). Its majority rules end in 1, 2 and 1, as in
            // the free-dance sets.
            this.Deductions = new List<SegmentDeductionRule>
            {
                new SegmentDeductionRule(segment, DeductionType.TimeVariationStart, 7, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.CostumeUnacceptable, 2, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.MusicManipulation, 4, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.Falls, 1, 0.5M),

                new SegmentDeductionRule(segment, DeductionType.InvalideGarmentAdvancedNoviceAbove, 11, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.LessRequired, 3, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.TimeLimitLessThan5s, 13, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.TimeLimitMoreThan10s, 9, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.UnderrotOver1QuarterShortProgram, 6, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.InadquatePrograme, 10, 0.5M),

                new SegmentDeductionRule(segment, MajorityDeductionType.CostumePropViolation, 0, 0.5M, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.MusicRequirementViolation, 8, 0.5M, 2),
                new SegmentDeductionRule(segment, MajorityDeductionType.ViolationOfChoreographyRestriction, 12, 0.5M, 1)
            };
        }
    }
}
