/*
 * Plain data holder for one majority deduction: its type, value, number of calls and whether it
 * was given.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common.Calculation.Deductions
{
	public class MajorityDeductionValue
	{
		public MajorityDeductionType Type { get; set; }

		public decimal Value { get; set; }

		public int NumberOfCalls { get; set; }

		public bool DeductionWasGiven { get; set; }
	}
}
