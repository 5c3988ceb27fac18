/*
 * Defines the free dance deduction table for the same four ice dance levels, selected through the
 * same FreeSkating attribute. Its constructor builds twelve SegmentDeductionRule entries, all
 * bound to the given segment, and assigns them to the inherited Deductions property. Nine are
 * DeductionType entries with factor 1. Three are MajorityDeductionType entries that carry a
 * majority value.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// Same levels and attribute as the 2018/19 table; this table simply has no Undertime or Time
    /// entries.
    /// </summary>
    [FreeSkating(CategoryType.IceDance, 
        CategoryLevel.Senior | CategoryLevel.Junior | CategoryLevel.SeniorElite12 | CategoryLevel.Masters)]
    public class FreeIceDanceDeduction202324 : GeneralDeduction
    {
        /// <summary>
        /// Nothing in this class chooses between it and the 2018/19 table, which carries the same
        /// attribute. With two numbers skipped, the numbers are not a contiguous range of 0 to 11.
        /// The entry count of twelve therefore cannot stand in for the highest number, which is
        /// still 13.
        /// </summary>
        public FreeIceDanceDeduction202324(Segment segment)
        {
            // The remaining entries keep the same numbers, factors and caps as the 2018/19 table,
            // so numbers 5 and 10 go unused here.
            this.Deductions = new List<SegmentDeductionRule>
            {
                new SegmentDeductionRule(segment, DeductionType.LateStart, 7,
                    factor: 1M),
                new SegmentDeductionRule(segment, DeductionType.MusicNotMiming, 2,
                    factor: 1M),
                new SegmentDeductionRule(segment, DeductionType.OverExertion, 4,
                    factor: 1M),
                new SegmentDeductionRule(segment, DeductionType.ProhibitedAcrobaticMovementsEtc, 1,
                    factor: 1M),
                new SegmentDeductionRule(segment, DeductionType.ProhibitedAcrobaticMovements, 11,
                    factor: 1M),
                new SegmentDeductionRule(segment, DeductionType.LossOfBalance, 3,
                    factor: 1M),
                new SegmentDeductionRule(segment, DeductionType.Falls, 13,
                    factor: 1M),
                new SegmentDeductionRule(segment, DeductionType.FalseStart, 9,
                    factor: 1M),
                new SegmentDeductionRule(segment, DeductionType.TechnicalMistake, 6,
                    factor: 1M),
                new SegmentDeductionRule(segment, MajorityDeductionType.CostumePropViolation, 0,
                    factor: 1M, majorityValue: 1M),
                new SegmentDeductionRule(segment, MajorityDeductionType.MusicRequirementViolation, 8,
                    factor: 1M, majorityValue: 2M),
                new SegmentDeductionRule(segment, MajorityDeductionType.ViolationOfChoreographyRestriction, 12,
                    factor: 1M, majorityValue: 1M)
            };
        }
    }
}
