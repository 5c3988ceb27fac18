/*
 * Contract for consuming an OSIS event overview DTO, returning nothing.
 */
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper;

public interface IEventOverviewMapper
{
    void MapEventOverview(OsisEventOverview root);
}
