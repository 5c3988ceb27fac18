/*
 * Builds the deduction table for solo ice dance free skating at novice, adult and mixed-age
 * levels. The attribute ties the class to those categories, and the constructor binds every rule
 * to the given segment with a display position and a 0.5 step. The three majority rules add a
 * final count. Display positions 5 and 10 have no rule.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// Solo ice dance for novice, adult and mixed-age levels. It mirrors the 2023-24 couple free
    /// dance table rule for rule.
    /// </summary>
    [FreeSkating(CategoryType.SoloIceDance, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult | CategoryLevel.MixedAge)]
    public class FreeSoloIceDanceDeductionNovice202425 : GeneralDeduction
    {
        /// <summary>
        /// Every step is 0.5. Aggapment is absent, leaving position 5 free, and positions 0 to 13
        /// are otherwise used once.
        /// </summary>
        public FreeSoloIceDanceDeductionNovice202425(Segment segment)
        {
            // LessRequired alone gets an explicit choice list, four values from 0 down to -1.5 in
            // steps matching its 0.5 size. MusicRequirementViolation carries a count of 2, while
            // the other two majority rules carry 1.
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
