/*
 * Builds the deduction rules for synchronized skating at basic, intermediate and advanced novice
 * and mixed age, for both short program and free skating. The constructor fills the inherited
 * Deductions property with 15 SegmentDeductionRule objects: 13 keyed by DeductionType and 2 by
 * MajorityDeductionType, all bound to the segment passed in. The two majority rules take one more
 * trailing argument, 1, after their amount.
 */
using System.Collections.Generic;

using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions.SynchronizedSkating
{
    /// <summary>
    /// These tags match those on SynchronizedSkatingDeductionNovice202021 exactly, so the
    /// attributes alone do not tell the two classes apart.
    /// </summary>
    [ShortProgram(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.MixedAge)]
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.MixedAge)]
    public class SynchronizedSkatingDeductionNovice202122 : GeneralDeduction
    {
        /// <summary>
        /// segment is not checked for null here; it is handed unchanged to every rule in the list.
        /// </summary>
        public SynchronizedSkatingDeductionNovice202122(Segment segment) : base()
        {
            // The assignment runs after base(), so it replaces any Deductions value the base
            // constructor set. Two rules share the step string "0 -1.5 -3 -4.5 -6":
            // LateRuleUpTo30Seconds and HandInFreeSkateward15SecondsPerElement, each with five
            // choices 1.5 apart. The integer arguments 0 to 17 appear once each, except 10, 11 and
            // 12.
            this.Deductions = new List<SegmentDeductionRule>()
            {
                new SegmentDeductionRule(segment, DeductionType.FallWithoutTrackRepair, 7, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.LostTrackUpTo5Seconds, 3, 1),
                new SegmentDeductionRule(segment, DeductionType.LateRuleUpTo30Seconds, "0 -1.5 -3 -4.5 -6", 8, 1),
                new SegmentDeductionRule(segment, DeductionType.EquipmentToppled, 15, 1),
                new SegmentDeductionRule(segment, DeductionType.TimeInExcess1MinuteTo30Seconds, 17, 1),
                new SegmentDeductionRule(segment, DeductionType.ContactInPrescribedElement3EderTo4Ender, 9, 1),
                new SegmentDeductionRule(segment, DeductionType.StopForInfringement, 1, 1),
                new SegmentDeductionRule(segment, DeductionType.PointOfSupportNonAuthorized, 16, 1),
                new SegmentDeductionRule(segment, DeductionType.AllBodyOrEquipmentUpTo5Minutes, "0 -0.5 -1 -1.5", 4, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.VulgarOrObscene, 13, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.Item23, 6, 1),
                new SegmentDeductionRule(segment, DeductionType.OfficialsWarning, 2, 1),
                new SegmentDeductionRule(segment, DeductionType.HandInFreeSkateward15SecondsPerElement, "0 -1.5 -3 -4.5 -6", 14, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.DemonstratingPatternNotOnProgram, 5, 1.5M, 1)
            };
        }
    }
}
