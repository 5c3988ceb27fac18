/*
 * Builds the novice synchronized skating deduction rules for short program and free skating. It
 * holds 10 SegmentDeductionRule objects: the same list as SynchronizedSkatingDeductionNovice202223
 * without ContactInPrescribedElement3EderTo4Ender. As a result, integer 9 is no longer used in the
 * list.
 */
using System.Collections.Generic;

using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules.Deductions.SynchronizedSkating
{
    /// <summary>
    /// These are the same attributes as on SynchronizedSkatingDeductionNovice202223, so the tags
    /// alone do not separate the two classes.
    /// </summary>
    [ShortProgram(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice)]
    [FreeSkating(CategoryType.SynchronizedSkating, CategoryLevel.BasicNovice | CategoryLevel.IntermediateNovice | CategoryLevel.AdvancedNovice)]
    public class SynchronizedSkatingDeductionNovice202425 : GeneralDeduction
    {
        public SynchronizedSkatingDeductionNovice202425(Segment segment) : base()
        {
            // This is assigned after base() and replaces any earlier list. Three rules cost 0.5M
            // and the rest cost 1. Only LateRuleUpTo30Seconds and AllBodyOrEquipmentUpTo5Minutes
            // carry step strings.
            this.Deductions = new List<SegmentDeductionRule>()
            {
                new SegmentDeductionRule(segment, DeductionType.FallWithoutTrackRepair, 7, 0.5M),
                new SegmentDeductionRule(segment, DeductionType.LostTrackUpTo5Seconds, 3, 1),
                new SegmentDeductionRule(segment, DeductionType.LateRuleUpTo30Seconds, "0 -1.5 -3 -4.5 -6", 8, 1),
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
