/*
 * Base for deduction sets that holds a list of deduction rules and looks up factors, names and
 * majority values by type. Lookups fall back to 1 when the list is empty or no rule matches. The
 * Deductions setter honours only its first assignment. The counter starts at 1 and is spent by
 * that set, so later sets are silently dropped. Majority values are multiplied by their factor and
 * rounded to two decimals, with midpoints rounded away from zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules
{
    public abstract class GeneralDeduction : IDeduction
    {
        #region IDeduction Members

        private static readonly decimal DEFAULT_FACTOR = 1;

        public IList<SegmentDeductionRule> Deductions
        {
            get => _deductions;
            set
            {
                // Once the single permitted set is used, every further assignment returns here
                // without effect.
                if (_count <= 0)
                {
                    return;
                }

                _count--;
                _deductions = value;
            }
        }

        public decimal GetDeductionFactor(DeductionType deductionType)
        {
            if ((this.Deductions == null) || (this.Deductions.Count == 0))
            {
                return DEFAULT_FACTOR;
            }

            // Majority deductions are skipped, so a matching ordinary deduction is required.
            // Otherwise the factor is 1.
            var dto = this.Deductions.FirstOrDefault(dto => !dto.IsMajorityDeduction && dto.DeductionType == deductionType);

            return dto?.Factor ?? DEFAULT_FACTOR;
        }

        public string GetDeductionName(DeductionType deductionType)
        {
            // Searches all rules, majority ones included, and returns null when none matches.
            var dto = this.Deductions.FirstOrDefault(rule => rule.DeductionType == deductionType);

            return dto?.Name;
        }

        public string GetMajorityDeductionName(MajorityDeductionType majorityDeductionType)
        {
            var dto = this.Deductions.FirstOrDefault(rule => rule.MajorityDeductionType == majorityDeductionType);

            return dto?.Name;
        }

        public decimal GetMajorityDeductionValue(MajorityDeductionType majorityDeductionType)
        {
            // An empty list returns 1 directly, without rounding.
            if ((this.Deductions == null) || (this.Deductions.Count == 0))
            {
                return DEFAULT_FACTOR;
            }

            var segmentDeductionRule = this.Deductions.FirstOrDefault(dto => dto.IsMajorityDeduction && dto.MajorityDeductionType == majorityDeductionType);

            // For example, a MajorityValue of 0.5 with Factor 1.25 gives 0.625, which rounds to
            // 0.63. With no matching rule the result is 1 × 1 = 1.
            return Round(segmentDeductionRule?.MajorityValue ?? DEFAULT_FACTOR, (segmentDeductionRule?.Factor ?? DEFAULT_FACTOR));
        }

        #endregion

        #region Implementation

        private static decimal Round(decimal value, decimal factor)
        {
            return Math.Round(value * factor, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Starts as an empty list, so lookups work before any assignment.
        /// </summary>
        private IList<SegmentDeductionRule> _deductions = new List<SegmentDeductionRule>();

        /// <summary>
        /// Remaining number of assignments the Deductions setter will accept.
        /// </summary>
        private int _count = 1;

        #endregion
    }
}
