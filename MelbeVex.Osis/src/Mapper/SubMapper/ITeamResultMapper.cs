/*
 * Contract that maps a list of OSIS teams onto a given segment.
 */
using System.Collections.Generic;
using MelbeVex.Osis.Dtos;

using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Osis.Mapper.SubMapper;

public interface ITeamResultMapper
{
    void Map(List<OsisTeam> teamResultList, Segment segment);
}
