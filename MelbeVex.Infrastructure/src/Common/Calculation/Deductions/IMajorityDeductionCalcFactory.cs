/*
 * Factory contract: Create builds an IMajorityDeductionCalc for one ExecutedProgram, and Dispose
 * takes such an instance back.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common.Calculation.Deductions;

public interface IMajorityDeductionCalcFactory
{
	IMajorityDeductionCalc Create(ExecutedProgram executedProgram);
	void Dispose(IMajorityDeductionCalc calc);
}
