/*
 * Builds the deduction rules for synchronized skating at basic, intermediate and advanced novice,
 * for short program and free skating. The constructor puts 11 SegmentDeductionRule objects, all
 * bound to the given segment, into the inherited Deductions property. CostumePropViolation is the
 * only MajorityDeductionType rule, with a trailing 1 after its amount.
 */
using System.Collections.Generic;

using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions.SynchronizedSkating
{
    /// <summary>
    /// MixedAge is not among these flags, although it is in the attributes of the two novice
    /// classes above.
    /// </summary>
    [ShortProgram(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice)]
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice)]
    public class SynchronizedSkatingDeductionNovice202223 : GeneralDeduction
    {
        public SynchronizedSkatingDeductionNovice202223(Segment segment) : base()
        {
            // This replaces any Deductions value set by base(). FallWithoutTrackRepair,
            // AllBodyOrEquipmentUpTo5Minutes and VulgarOrObscene cost 0.5M. The equipment rule's
            // string "0 -0.5 -1 -1.5" gives four choices in steps of 0.5, the same as its amount.
            this.Deductions = new List<SegmentDeductionRule>()
            {
                new SegmentDeductionRule(segment, DeductionType.FallWithoutTrackRepair, 7, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.LostTrackUpTo5Seconds, 3, 1),
                new SegmentDeductionRule(segment, DeductionType.LateRuleUpTo30Seconds, "0 -1.5 -3 -4.5 -6", 8, 1),
                new SegmentDeductionRule(segment, DeductionType.ContactInPrescribedElement3EderTo4Ender, 9, 1),
                new SegmentDeductionRule(segment, DeductionType.StopForInfringement, 1, 1),
                new SegmentDeductionRule(segment, DeductionType.PointOfSupportNonAuthorized, 16, 1),
                new SegmentDeductionRule(segment, DeductionType.AllBodyOrEquipmentUpTo5Minutes, "0 -0.5 -1 -1.5", 4, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.VulgarOrObscene, 13, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.Item23, 6, 1),
                new SegmentDeductionRule(segment, DeductionType.OfficialsWarning, 2, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1)
            };
        }
    }
}
