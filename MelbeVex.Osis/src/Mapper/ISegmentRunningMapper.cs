/*
 * Contract for consuming an OSIS segment running DTO, returning nothing.
 */
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper;

public interface ISegmentRunningMapper
{
    void MapSegmentRunning(OsisSegmentRunning root);
}
