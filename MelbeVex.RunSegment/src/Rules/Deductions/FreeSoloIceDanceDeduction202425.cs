/*
 * Builds the 2024-25 free-skating deduction rules for solo ice dance at senior, junior,
 * SeniorElite12 and masters levels. Types and integers match the 2023-24 novice free-dance list
 * one for one. The differences are that every decimal is 1 instead of 0.5 and that LessRequired
 * gets no string of values.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// CategoryType here is SoloIceDance, not IceDance, so this set is tagged apart from the
    /// IceDance sets even where levels overlap, such as Masters.
    /// </summary>
    [FreeSkating(CategoryType.SoloIceDance, CategoryLevel.Senior|CategoryLevel.Junior|CategoryLevel.SeniorElite12|CategoryLevel.Masters)]
    public class FreeSoloIceDanceDeduction202425 : GeneralDeduction
    {
        public FreeSoloIceDanceDeduction202425(Segment segment)
        {
            // The trailing comma after the last entry is allowed in a C# collection initializer
            // and adds no element.
            Deductions = new List<SegmentDeductionRule>()
            {
                new SegmentDeductionRule(segment, DeductionType.TimeVariationStart , 7, 1M),
                new SegmentDeductionRule(segment, DeductionType.CostumeUnacceptable , 2, 1M),
                new SegmentDeductionRule(segment, DeductionType.MusicManipulation , 4, 1M),
                new SegmentDeductionRule(segment, DeductionType.Falls , 1, 1M),

                new SegmentDeductionRule(segment, DeductionType.InvalideGarmentAdvancedNoviceAbove , 11, 1M),
                new SegmentDeductionRule(segment, DeductionType.LessRequired , 3, 1M),
                new SegmentDeductionRule(segment, DeductionType.TimeLimitLessThan5s, 13, 1M),
                new SegmentDeductionRule(segment, DeductionType.TimeLimitMoreThan10s, 9, 1M),
                new SegmentDeductionRule(segment, DeductionType.UnderrotOver1QuarterShortProgram, 6, 1M),

                new SegmentDeductionRule(segment, MajorityDeductionType.CostumePropViolation, 0, 1M, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.MusicRequirementViolation , 8, 1M, 2),
                new SegmentDeductionRule(segment, MajorityDeductionType.ViolationOfChoreographyRestriction , 12, 1M, 1),
            };
        }
    }
}
