/*
 * Contract that maps OSIS performance details onto a given competitor result.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper.SubMapper;

public interface IPerformanceDetailsMapper
{
    void Map(OsisPerformanceDetails perfDetails, CompetitorResult competitorResult);
}
