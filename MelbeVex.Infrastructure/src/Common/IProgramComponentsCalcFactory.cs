/*
 * Parameterless factory for IProgramComponentsCalc, with a matching Dispose.
 */
namespace MelbeVex.Infrastructure.Common;

public interface IProgramComponentsCalcFactory
{
	IProgramComponentsCalc Create();
	void Dispose(IProgramComponentsCalc programComponentsCalc);
}
