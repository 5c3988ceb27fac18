/*
 * Builds the 2020-21 pattern dance deduction rules for the same ice dance levels as the 2019-20
 * set. It keeps that set's thirteen rule types and integers and applies the decimal and majority
 * changes named in the constructor summary. The list goes into the inherited Deductions property,
 * and all rules share one segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// The level flags match the 2019-20 and later pattern dance classes, so these classes carry
    /// identical attribute values.
    /// </summary>
    [PatternDance(CategoryType.IceDance, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.Adult | CategoryLevel.MixedAge | CategoryLevel.Masters)]
    public class PatternDanceIceDanceDeductionNovice202021 : GeneralDeduction
    {
        /// <summary>
        /// Compared with 2019-20, all steps are set to 0.5 and MusicRequirementViolation moves to a 2-vote
        /// majority.
        /// </summary>
        public PatternDanceIceDanceDeductionNovice202021(Segment segment)
        {
            // Compared with the free-dance list of the same season, this one adds
            // InadquatePrograme (10) and leaves out ViolationOfChoreographyRestriction (12). The
            // other twelve entries match in type, integer and decimal, though only the free-dance
            // LessRequired carries a string.
            this.Deductions = new List<SegmentDeductionRule>
            {
                new SegmentDeductionRule(segment, DeductionType.TimeVariationStart, 7, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.CostumeUnacceptable, 2, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.MusicManipulation, 4, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.Aggapment, 5, 0.5M),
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
