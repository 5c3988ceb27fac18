/*
 * Factory contract: Create builds an IOacCalc for one ExecutedProgram, and Dispose takes it back.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common.Calculation.OfficialsAssessmentCommission;

public interface IOacCalcFactory
{
	IOacCalc Create(ExecutedProgram executedProgram);
	void Dispose(IOacCalc calc);
}
