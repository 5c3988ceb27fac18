/*
 * Contract that maps a list of OSIS participants onto a given segment.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper.SubMapper;

public interface ICategoryResultsMapper
{
    void Map(List<OsisParticipant> categoryResultList, Segment segment);
}
