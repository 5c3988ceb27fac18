/*
 * Contract that maps a list of OSIS performances onto a segment's results.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper.SubMapper;

public interface ISegmentResultsMapper
{
    void Map(List<OsisPerformance> segmentResultList, Segment segment);
}
