/*
 * Turns the status of one segment into the cumulative status reported for a competition without
 * teams, choosing by whether the segment is first or last. GetResultStatus first asks the injected
 * ResultStatus for the segment's own status and then narrows it. The other two methods read only
 * the segment, so ResultStatus has to be assigned before GetResultStatus is called.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;
using CompetitionResultStatus = MelbeVex.Infrastructure.DomainModel.Competition.ResultStatus;

namespace MelbeVex.TimingScoringFeed.Helper
{
    /// <summary>
    /// Cumulative result status of a single competition: the status of the segment, except that a
    /// later segment not yet started, or a finished segment that is not the last one, leaves the
    /// cumulative result incomplete.
    /// </summary>
    public class TsfResultStatusCumulativeNonTeam : ITsfResultStatusCumulative
    {
        public IResultStatus ResultStatus { get; set; }

        public ResultStatusType GetStartListResultStatus(Segment segment)
        {
            return segment.IsFirstSegment() ? ResultStatusType.Prepared : ResultStatusType.Incomplete;
        }

        public ResultStatusType GetResultStatus(Segment segment, SegmentSchedule segmentSchedule)
        {
            var resultStatus = ResultStatus.GetResultStatus(segment, segmentSchedule);
            switch (resultStatus)
            {
                // A prepared segment after the first one, such as the second of two, follows a
                // segment that has already run, so Prepared is reported as Incomplete.
                case ResultStatusType.Prepared:
                    return segment.IsFirstSegment() ? ResultStatusType.Prepared : ResultStatusType.Incomplete;
                case ResultStatusType.OFFICIAL:
                case ResultStatusType.UNOFFICIAL:
                case ResultStatusType.Cancelled:
                    return segment.IsLastSegment() ? resultStatus : ResultStatusType.Incomplete;
                // Any other status of the segment is reported as Running.
                default:
                    return ResultStatusType.Running;
            }
        }

        public ResultStatusType GetRankingResultStatus(Segment segment)
        {
            // A null or not yet official segment gives UNCONFIRMED. An official one gives
            // Cancelled only when its own result status is Cancelled, and OFFICIAL otherwise.
            if (segment != null && segment.IsOfficial())
            {
                return segment.ResultStatus != CompetitionResultStatus.Cancelled ? ResultStatusType.OFFICIAL : ResultStatusType.Cancelled;
            }

            return ResultStatusType.UNCONFIRMED;
        }
    }
}
