/*
 * Parameterless factory for IWarmupGroupCalc, with a matching Dispose.
 */
namespace MelbeVex.Infrastructure.Common;

public interface IWarmupGroupCalcFactory
{
	IWarmupGroupCalc Create();
	void Dispose(IWarmupGroupCalc program);
}
