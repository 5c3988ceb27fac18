/*
 * Builds the synchronized skating deduction rules for senior, junior and adult teams, for short
 * program and free skating. Deductions gets 15 SegmentDeductionRule objects. Compared with the
 * SeniorJuniorAdult202021 list, the 5-ender and 6- to 9-ender contact rules are dropped.
 * HandInFreeSkateward15SecondsPerElement gains a step string.
 */
using System.Collections.Generic;

using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions.SynchronizedSkating
{
    /// <summary>
    /// These tags are identical to those of the two SeniorJuniorAdult classes above.
    /// </summary>
    [ShortProgram(CategoryType.SynchronizedSkating, CategoryLevel.Senior | CategoryLevel.Junior | CategoryLevel.Adult)]
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.Senior | CategoryLevel.Junior | CategoryLevel.Adult)]
    public class SynchronizedSkatingDeductionSeniorJuniorAdult202122 : GeneralDeduction
    {
        public SynchronizedSkatingDeductionSeniorJuniorAdult202122(Segment segment) : base()
        {
            // This replaces any Deductions value set by base().
            // HandInFreeSkateward15SecondsPerElement now shares "0 -1.5 -3 -4.5 -6" with
            // LateRuleUpTo30Seconds: five choices from 0 down to -6, 1.5 apart. Only the 3- to
            // 4-ender contact rule remains, at 9, so integers 10 to 12 are unused.
            this.Deductions = new List<SegmentDeductionRule>()
            {
                new SegmentDeductionRule(segment, DeductionType.FallWithoutTrackRepair, 7, 1),
                new SegmentDeductionRule(segment, DeductionType.LostTrackUpTo5Seconds, 3, 1),
                new SegmentDeductionRule(segment, DeductionType.LateRuleUpTo30Seconds, "0 -1.5 -3 -4.5 -6", 8, 1),
                new SegmentDeductionRule(segment, DeductionType.EquipmentToppled, 15, 1),
                new SegmentDeductionRule(segment, DeductionType.TimeInExcess1MinuteTo30Seconds, 17, 1),
                new SegmentDeductionRule(segment, DeductionType.ContactInPrescribedElement3EderTo4Ender, 9, 1),
                new SegmentDeductionRule(segment, DeductionType.StopForInfringement, 1, 1),
                new SegmentDeductionRule(segment, DeductionType.PointOfSupportNonAuthorized, 16, 1),
                new SegmentDeductionRule(segment, DeductionType.AllBodyOrEquipmentUpTo5Minutes, 4, 1),
                new SegmentDeductionRule(segment, DeductionType.VulgarOrObscene, 13, 1),
                new SegmentDeductionRule(segment, DeductionType.Item23, 6, 1),
                new SegmentDeductionRule(segment, DeductionType.OfficialsWarning, 2, 1),
                new SegmentDeductionRule(segment, DeductionType.HandInFreeSkateward15SecondsPerElement, "0 -1.5 -3 -4.5 -6", 14, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.DemonstratingPatternNotOnProgram, 5, 1.5M, 1)
            };
        }
    }
}
