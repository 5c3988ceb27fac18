/*
 * Factory contract: Create builds an IMinorityDeductionCalc for one ExecutedProgram, and Dispose
 * takes such an instance back.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common.Calculation.Deductions;

public interface IMinorityDeductionCalcFactory
{
	IMinorityDeductionCalc Create(ExecutedProgram executedProgram);
	void Dispose(IMinorityDeductionCalc calc);
}
