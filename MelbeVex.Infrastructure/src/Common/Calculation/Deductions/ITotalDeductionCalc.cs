/*
 * Reduces an ExecutedProgram to one decimal total deduction.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common.Calculation.Deductions;

public interface ITotalDeductionCalc
{
	decimal CalculateTotalDeduction(ExecutedProgram executedProgram);
}
