/*
 * Turns a decimal deduction value into an int count and a decimal count into a decimal deduction,
 * each per DeductionType, with fall-related int results and a DisableFallIn flag.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common.Calculation.Deductions;

public interface IMinorityDeductionCalc
{
	int CalculateCount(decimal deductionValue, DeductionType deductionType);
	decimal CalculateDeduction(decimal deductionCount, DeductionType deductionType);
	int CalculateFallsInDeduction();
	int CalculateFallsOutDeduction(decimal deductionValue, DeductionType deductionType);
	bool DisableFallIn();
}
