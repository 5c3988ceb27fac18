using System.Collections.Generic;

using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions.SynchronizedSkating
{
    /// <summary>
    /// Novice rule set for the 2020-21 season, used for both the short and the free program. Here
    /// MixedAge teams share the novice penalties; from 2022-23 MixedAge moves to the senior rule
    /// sets instead.
    /// </summary>
    [ShortProgram(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.MixedAge)]
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice | CategoryLevel.MixedAge)]
    public class SynchronizedSkatingDeductionNovice202021 : GeneralDeduction
    {
        /// <summary>
        /// The segment is passed into every rule so that each penalty is tied to the program
        /// segment being judged.
        /// </summary>
        public SynchronizedSkatingDeductionNovice202021(Segment segment) : base()
        {
            // Each rule lists its type, an optional step scale, its order on screen and its
            // points. Order values need not follow list order, so 0 (CostumePropViolation) is shown first even
            // though it is listed near the end. Where a scale string is given, judges pick one of
            // its steps; for example "0 -1.5 -3 -4.5 -6" offers five choices from none to -6.
            this.Deductions = new List<SegmentDeductionRule>()
            {
                new SegmentDeductionRule(segment, DeductionType.FallWithoutTrackRepair, 7, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.LostTrackUpTo5Seconds, 3, 1),
                new SegmentDeductionRule(segment, DeductionType.LateRuleUpTo30Seconds, "0 -1.5 -3 -4.5 -6", 8, 1),
                new SegmentDeductionRule(segment, DeductionType.EquipmentToppled, 15, 1),
                new SegmentDeductionRule(segment, DeductionType.TimeInExcess1MinuteTo30Seconds, 17, 1),
                new SegmentDeductionRule(segment, DeductionType.ContactInPrescribedElement3EderTo4Ender, 9, 1),
                new SegmentDeductionRule(segment, DeductionType.ContactInPrescribedElement5Ender, 10, 1),
                new SegmentDeductionRule(segment, DeductionType.ContactInPrescribedElement6EderTo9Ender, 11, 1),
                new SegmentDeductionRule(segment, DeductionType.StopForInfringement, 1, 1),
                new SegmentDeductionRule(segment, DeductionType.PointOfSupportNonAuthorized, 16, 1),
                new SegmentDeductionRule(segment, DeductionType.AllBodyOrEquipmentUpTo5Minutes, "0 -0.5 -1 -1.5", 4, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.VulgarOrObscene, 13, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.Item23, 6, 1),
                new SegmentDeductionRule(segment, DeductionType.OfficialsWarning, 2, 1),
                new SegmentDeductionRule(segment, DeductionType.HandInFreeSkateward15SecondsPerElement, 14, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.CostumePropViolation, 0, 1, 1),
                new SegmentDeductionRule(segment, MajorityDeductionType.DemonstratingPatternNotOnProgram, 5, 1.5M, 1)
            };
        }
    }
}
