/*
 * Maps a domain CompetitorResult into a GetDetailedPerformanceResponse, bridging the performance
 * domain model and the element-judge-detail contracts.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Publisher.ElementJudgeDetails;

namespace MelbeVex.RunSegment.DtoConverter
{
    public interface ICompleteDetailedPerformanceCreator
    {
        GetDetailedPerformanceResponse GetDetailedPerformanceResponse(CompetitorResult competitorResult);
    }
}
