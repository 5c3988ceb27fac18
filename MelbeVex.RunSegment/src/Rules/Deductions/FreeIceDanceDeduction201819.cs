/*
 * Defines the free dance deduction table for the four ice dance levels named in its FreeSkating
 * attribute. The level flags are combined with bitwise OR, so one class serves all four levels.
 * Its constructor builds one SegmentDeductionRule per deduction, each bound to the same segment,
 * and assigns the list to the Deductions property inherited from GeneralDeduction. Eleven entries
 * use DeductionType with factor 1. The other three use MajorityDeductionType and also pass a
 * majority value.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// Deduction table for free dance at senior, junior, elite and masters levels. Each entry is a
    /// deduction type, its number and its factor.
    /// </summary>
    [FreeSkating(CategoryType.IceDance, 
        CategoryLevel.Senior | CategoryLevel.Junior | CategoryLevel.SeniorElite12 | CategoryLevel.Masters)]
    public class FreeIceDanceDeduction201819 : GeneralDeduction
    {
        /// <summary>
        /// Entries are not listed in number order (7, 2, 4, 5, 1, 11 and so on), so an entry's
        /// position in the list is not its number. Every factor here is 1M, so no deduction is
        /// scaled differently from another. All fourteen rules receive the segment passed to this
        /// constructor.
        /// </summary>
        public FreeIceDanceDeduction201819(Segment segment)
        {
            // Each deduction's number is unique within the table, 0 to 13. Majority deductions add
            // a cap: 1 for the costume and choreography rules, 2 for music.
            this.Deductions = new List<SegmentDeductionRule>
            {
                new SegmentDeductionRule(segment, DeductionType.LateStart, 7,
                    factor: 1M),
                new SegmentDeductionRule(segment, DeductionType.MusicNotMiming, 2,
                    factor: 1M),
                new SegmentDeductionRule(segment, DeductionType.OverExertion, 4,
                    factor: 1M),
                new SegmentDeductionRule(segment, DeductionType.Undertime, 5,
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
                new SegmentDeductionRule(segment, DeductionType.Time, 10,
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
