/*
 * Parameterless factory for ISegmentScheduleCalc, with a matching Dispose.
 */
namespace MelbeVex.Infrastructure.Common;

public interface ISegmentScheduleCalcFactory
{
	ISegmentScheduleCalc Create();
	void Dispose(ISegmentScheduleCalc calc);
}
