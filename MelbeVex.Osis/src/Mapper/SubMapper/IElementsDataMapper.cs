/*
 * Contract that maps an OSIS element list onto a competitor result.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper.SubMapper;

public interface IElementsDataMapper
{
    void Map(OsisElementList elementList, CompetitorResult competitorResult);
}
