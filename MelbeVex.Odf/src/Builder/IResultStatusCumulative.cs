/*
 * Contract that gives a result status for a category ranking, for a segment with its schedule and
 * for a segment start list.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;

namespace MelbeVex.Odf.Builder;

public interface IResultStatusCumulative 
{
    ResultStatusType GetRankingResultStatus(Category category);
    ResultStatusType GetResultStatus(Segment segment, SegmentSchedule segmentSchedule);
    ResultStatusType GetStartListResultStatus(Segment segment);
}
