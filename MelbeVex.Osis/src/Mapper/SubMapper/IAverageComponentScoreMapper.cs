/*
 * Contract that maps a list of OSIS criteria onto a given competitor result.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper.SubMapper;

public interface IAverageComponentScoreMapper
{
    void Map(List<OsisCriteria> detailsCriteriaList, CompetitorResult competitorResult);
}
