/*
 * Contract that maps OSIS judge data onto a given competitor result.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper.SubMapper;

public interface IJudgesDataMapper
{
    void Map(OsisJudgeData judgeData, CompetitorResult competitorResult);
}
