/*
 * Contract for consuming an OSIS segment start DTO, returning nothing.
 */
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper;

public interface ISegmentStartMapper
{
    void MapSegmentStart(OsisSegmentStart root);
}
