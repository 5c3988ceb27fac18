/*
 * Builds the 2023-24 pattern dance deduction rules for ice dance novice, adult, mixed-age and
 * masters levels. It equals the 2020-21 pattern dance list without its Aggapment entry, which
 * leaves twelve rules, all at 0.5. MusicRequirementViolation is the only majority rule ending in
 * 2.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// Same tags as the other pattern dance classes here.
    /// </summary>
    [PatternDance(CategoryType.IceDance, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult | CategoryLevel.MixedAge | CategoryLevel.Masters)]
    public class PatternDanceIceDanceDeductionNovice202324 : GeneralDeduction
    {
        public PatternDanceIceDanceDeductionNovice202324(Segment segment)
        {
            // With Aggapment gone, no entry in this list uses integer 5, and none uses 12 either.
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
                new SegmentDeductionRule(segment, MajorityDeductionType.MusicRequirementViolation, 8, 0.5M, 2)
            };
        }
    }
}
