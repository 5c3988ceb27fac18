/*
 * Parameterless factory for ISeasonBestRankingCalc, with a matching Dispose.
 */
namespace MelbeVex.Infrastructure.Common.Calculation;

public interface ISeasonBestRankingCalcFactory
{
	ISeasonBestRankingCalc Create();
	void Dispose(ISeasonBestRankingCalc calc);
}
