/*
 * Defines the free dance deduction table for novice, adult and mixed-age ice dance, selected by
 * the level flags in its FreeSkating attribute. Its constructor builds thirteen
 * SegmentDeductionRule entries on the given segment and assigns them to the inherited Deductions
 * property. Numbers match the senior tables, with 10 left unused. The three majority entries keep
 * the same factors and majority values.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions
{
    /// <summary>
    /// Novice, adult and mixed-age free dance table: same entries as the senior 2018/19 table minus
    /// Time, with some values halved.
    /// </summary>
    [FreeSkating(CategoryType.IceDance, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice
        | CategoryLevel.Adult | CategoryLevel.MixedAge)]
    public class FreeIceDanceDeductionNovice201819 : GeneralDeduction
    {
        /// <summary>
        /// LossOfBalance is the only entry that passes a string of four space-separated values
        /// ahead of its number. That places a string where the other entries have an int, so it
        /// goes through a different constructor overload; its number stays 3 and its trailing 0.5
        /// is positional. The 0.5 arguments are not named, so their meaning depends on parameter
        /// position.
        /// </summary>
        public FreeIceDanceDeductionNovice201819(Segment segment)
        {
            // LateStart, LossOfBalance and Fall pass 0.5 as a positional argument in place of
            // factor 1, so these deductions are worth half what the other levels charge.
            this.Deductions = new List<SegmentDeductionRule>
            {
                new SegmentDeductionRule(segment, DeductionType.LateStart, 7,
                    0.5M),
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
                new SegmentDeductionRule(segment, DeductionType.LossOfBalance, 
                    "0 -0.5 -1 -1.5", 3, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.Falls, 13,
                    0.5M),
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
