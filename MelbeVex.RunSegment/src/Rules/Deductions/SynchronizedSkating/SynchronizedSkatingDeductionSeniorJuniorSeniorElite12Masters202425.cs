/*
 * Builds the synchronized skating deduction rules for senior, junior, mixed age, SeniorElite12 and
 * Masters, for short program and free skating. The constructor assigns 10 SegmentDeductionRule
 * objects to the inherited Deductions property, each bound to the same segment. Every
 * DeductionType rule costs 1. LateRuleUpTo30Seconds is the only one given a step string, "0 -1.5
 * -3 -4.5 -6".
 */
using System.Collections.Generic;

using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions.SynchronizedSkating
{
    /// <summary>
    /// These levels match SynchronizedSkatingDeductionSeniorJuniorSeniorElite12Masters202223
    /// exactly, so the attributes alone do not distinguish the two.
    /// </summary>
    [ShortProgram(CategoryType.SynchronizedSkating, CategoryLevel.Senior | CategoryLevel.Junior | CategoryLevel.MixedAge | CategoryLevel.SeniorElite12 | CategoryLevel.Masters)]
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.Senior | CategoryLevel.Junior | CategoryLevel.MixedAge | CategoryLevel.SeniorElite12 | CategoryLevel.Masters)]
    public class SynchronizedSkatingDeductionSeniorJuniorSeniorElite12Masters202425 : GeneralDeduction
    {
        /// <summary>
        /// segment reaches every rule without a null check. base() finishes before the body, so the
        /// list set below replaces whatever the base constructor left in Deductions.
        /// </summary>
        public SynchronizedSkatingDeductionSeniorJuniorSeniorElite12Masters202425(Segment segment) : base()
        {
            // This is the same as 2022-23 without the 3- to 4-ender contact penalty. CostumePropViolation
            // remains the only majority rule and keeps order 0, so it is shown first.
            this.Deductions = new List<SegmentDeductionRule>()
            {
                new SegmentDeductionRule(segment, DeductionType.FallWithoutTrackRepair, 7, 1),
                new SegmentDeductionRule(segment, DeductionType.LostTrackUpTo5Seconds, 3, 1),
                new SegmentDeductionRule(segment, DeductionType.LateRuleUpTo30Seconds, "0 -1.5 -3 -4.5 -6", 8, 1),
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
