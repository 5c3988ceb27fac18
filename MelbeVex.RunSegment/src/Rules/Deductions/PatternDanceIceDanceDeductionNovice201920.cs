/*
 * Builds the 2019-20 pattern dance deduction rules for ice dance novice, adult, mixed-age and
 * masters levels. Unlike the later pattern dance sets, the decimals are mixed: TimeVariationStart,
 * LessRequired and TimeLimitLessThan5s take 0.5, and every other rule takes 1. Both majority rules
 * end in 1.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// Masters is in this level set, but the novice free-dance classes leave it out.
    /// </summary>
    [PatternDance(CategoryType.IceDance, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult | CategoryLevel.MixedAge | CategoryLevel.Masters)]
    public class PatternDanceIceDanceDeductionNovice201920 : GeneralDeduction
    {
        public PatternDanceIceDanceDeductionNovice201920(Segment segment)
        {
            // InadquatePrograme with integer 10 appears only in the pattern dance lists. The
            // free-dance lists use 12, for ViolationOfChoreographyRestriction, and have no rule
            // with 10.
            this.Deductions = new List<SegmentDeductionRule>
            {
                new SegmentDeductionRule(segment, DeductionType.TimeVariationStart, 7, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.CostumeUnacceptable, 2, 1M),
                new SegmentDeductionRule(segment, DeductionType.MusicManipulation, 4, 1M),
                new SegmentDeductionRule(segment, DeductionType.Aggapment, 5, 1M),
                new SegmentDeductionRule(segment, DeductionType.Falls, 1, 1M),

                new SegmentDeductionRule(segment, DeductionType.InvalideGarmentAdvancedNoviceAbove, 11, 1M),
                new SegmentDeductionRule(segment, DeductionType.LessRequired, 3, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.TimeLimitLessThan5s, 13, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.TimeLimitMoreThan10s, 9, 1M),
                new SegmentDeductionRule(segment, DeductionType.UnderrotOver1QuarterShortProgram, 6, 1M),
                new SegmentDeductionRule(segment, DeductionType.InadquatePrograme, 10, 1M),

                new SegmentDeductionRule(segment, MajorityDeductionType.CostumePropViolation, 0, 1M, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.MusicRequirementViolation, 8, 1M, 1),
            };
        }
    }
}
