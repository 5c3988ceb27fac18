/*
 * Factory that creates result-status calculators for team and non-team competitions and disposes
 * of each one after use.
 */
namespace MelbeVex.Odf.Builder;

public interface IResultStatusCumulativeFactory   
{
    IResultStatusCumulative GetResultStatusCumulativeNonTeam();
    IResultStatusCumulative GetResultStatusCumulativeTeam();
    void Dispose(IResultStatusCumulative cumulative);
}
