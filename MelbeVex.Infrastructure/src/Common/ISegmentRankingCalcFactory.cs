/*
 * Parameterless factory for ISegmentRankingCalc, with a matching Dispose.
 */
namespace MelbeVex.Infrastructure.Common;

public interface ISegmentRankingCalcFactory
{
	ISegmentRankingCalc Create();
	void Dispose(ISegmentRankingCalc calc);
}
