/*
 * Contract that maps a list of OSIS performances onto a segment's start list.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper.SubMapper;

public interface ISegmentStartListMapper
{
    void Map(List<OsisPerformance> segmentStartList, Segment segment);
}
