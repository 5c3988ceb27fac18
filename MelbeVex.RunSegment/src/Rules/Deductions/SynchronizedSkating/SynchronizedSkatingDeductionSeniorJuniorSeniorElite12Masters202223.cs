/*
 * Builds the synchronized skating deduction rules for senior, junior, mixed age, SeniorElite12 and
 * Masters, for short program and free skating. The constructor assigns 11 SegmentDeductionRule
 * objects, all bound to the given segment, to the inherited Deductions property. Each
 * DeductionType rule costs 1, and LateRuleUpTo30Seconds alone has a step string.
 * CostumePropViolation is the single majority rule.
 */
using System.Collections.Generic;

using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions.SynchronizedSkating
{
    /// <summary>
    /// MixedAge appears in these flags, and it is absent from
    /// SynchronizedSkatingDeductionNovice202223.
    /// </summary>
    [ShortProgram(CategoryType.SynchronizedSkating, CategoryLevel.Senior | CategoryLevel.Junior | CategoryLevel.MixedAge | CategoryLevel.SeniorElite12 | CategoryLevel.Masters)]
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.Senior | CategoryLevel.Junior | CategoryLevel.MixedAge | CategoryLevel.SeniorElite12 | CategoryLevel.Masters)]
    public class SynchronizedSkatingDeductionSeniorJuniorSeniorElite12Masters202223 : GeneralDeduction
    {
        public SynchronizedSkatingDeductionSeniorJuniorSeniorElite12Masters202223(Segment segment) : base()
        {
            // The body runs after base(), so this list replaces any earlier one. EquipmentToppled,
            // TimeInExcess, HandInFreeSkateward and DemonstratingPatternNotOnProgram are left out,
            // so integers 5, 10, 11, 12, 14, 15 and 17 go unused.
            this.Deductions = new List<SegmentDeductionRule>()
            {
                new SegmentDeductionRule(segment, DeductionType.FallWithoutTrackRepair, 7, 1),
                new SegmentDeductionRule(segment, DeductionType.LostTrackUpTo5Seconds, 3, 1),
                new SegmentDeductionRule(segment, DeductionType.LateRuleUpTo30Seconds, "0 -1.5 -3 -4.5 -6", 8, 1),
                new SegmentDeductionRule(segment, DeductionType.ContactInPrescribedElement3EderTo4Ender, 9, 1),
                new SegmentDeductionRule(segment, DeductionType.StopForInfringement, 1, 1),
                new SegmentDeductionRule(segment, DeductionType.PointOfSupportNonAuthorized, 16, 1),
                new SegmentDeductionRule(segment, DeductionType.AllBodyOrEquipmentUpTo5Minutes, 4, 1),
                new SegmentDeductionRule(segment, DeductionType.VulgarOrObscene, 13, 1),
                new SegmentDeductionRule(segment, DeductionType.Item23, 6, 1),
                new SegmentDeductionRule(segment, DeductionType.OfficialsWarning, 2, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1)
            };
        }
    }
}
