/*
 * Fills the inherited deduction list from the deductions configured on a segment's parameter. If
 * the segment, its parameter or its deduction collection is null, nothing is assigned and the
 * base's empty list stays in place.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules
{
    public class CustomDeduction : GeneralDeduction
    {
        #region Constructors

        public CustomDeduction(Segment segment)
        {
            this.GetDeductions(segment);
        }

        #endregion

        #region Implementation

        private void GetDeductions(Segment segment)
        {
            var segmentDeductions = segment?.SegmentParameter?.SegmentDeductions;

            if (segmentDeductions == null)
            {
                return;
            }

            // The base setter accepts only its first assignment, and this is that assignment. A
            // later set from outside would be ignored.
            this.Deductions = new List<SegmentDeductionRule>();

            // Ordinary deductions are added before majority ones, so first-match lookups in the
            // base class see them first.
            foreach (var segmentDeduction in segmentDeductions.Where(deduction => !deduction.IsMajorityDeduction))
            {
                // The stored numeric Type is cast to DeductionType here and to
                // MajorityDeductionType below. Which enum applies depends on IsMajorityDeduction.
                var deductionRule = new SegmentDeductionRule((DeductionType)segmentDeduction.Type, segmentDeduction.Name, segmentDeduction.Responsible, segmentDeduction.Value, segmentDeduction.MapIndex, segmentDeduction.Factor);

                this.Deductions.Add(deductionRule);
            }

            foreach (var segmentMajorityDeduction in segmentDeductions.Where(deduction => deduction.IsMajorityDeduction))
            {
                var deductionRule = new SegmentDeductionRule((MajorityDeductionType)segmentMajorityDeduction.Type, segmentMajorityDeduction.Name, segmentMajorityDeduction.Value, segmentMajorityDeduction.MapIndex, segmentMajorityDeduction.Factor);

                this.Deductions.Add(deductionRule);
            }
        }

        #endregion
    }
}
