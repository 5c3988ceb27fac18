/*
 * Builds the 2020-21 free-dance deduction rules for the ice dance levels listed, and every rule
 * gets the same 0.5 decimal. The constructor fills the inherited Deductions list once and passes
 * the one segment to each rule. Ten entries use DeductionType and three use MajorityDeductionType,
 * which take one more trailing integer.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// The levels are OR-ed into one CategoryLevel value, so one attribute covers all five.
    /// </summary>
    [FreeSkating(CategoryType.IceDance, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult | CategoryLevel.MixedAge)]
    public class FreeIceDanceDeductionNovice202021 : GeneralDeduction
    {
        public FreeIceDanceDeductionNovice202021(Segment segment)
        {
            // Each integer appears only once in this list, and the same types keep the same
            // integers in the other dance rule sets. LessRequired is the only rule that also gets
            // a string, and its values step by 0.5, like its decimal.
            this.Deductions = new List<SegmentDeductionRule>
            {
                new SegmentDeductionRule(segment, DeductionType.TimeVariationStart, 7, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.CostumeUnacceptable, 2, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.MusicManipulation, 4, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.Aggapment, 5, 0.5M),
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
