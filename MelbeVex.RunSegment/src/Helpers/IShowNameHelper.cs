/*
 * Produces a ShowNameResponse contract from a domain CompetitorResult, linking performance data to
 * run-performance contracts.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.RunPerformance;

namespace MelbeVex.RunSegment.Helpers
{
    public interface IShowNameHelper
    {
        ShowNameResponse ShowName(CompetitorResult competitorResult);
    }
}
