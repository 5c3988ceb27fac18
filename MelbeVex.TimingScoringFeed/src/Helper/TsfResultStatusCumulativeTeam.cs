using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;
using CompetitionResultStatus = MelbeVex.Infrastructure.DomainModel.Competition.ResultStatus;

namespace MelbeVex.TimingScoringFeed.Helper
{
    /// <summary>
    /// Cumulative result status of a team competition: running once the short or free segment of
    /// the category is over, incomplete while the last segment of the competition is unfinished,
    /// then unofficial, official or cancelled after that last segment.
    /// </summary>
    public class TsfResultStatusCumulativeTeam : ITsfResultStatusCumulative
    {
        public ResultStatusType GetStartListResultStatus(Segment segment)
        {
            return segment.IsFirstSegment() ? ResultStatusType.Prepared : ResultStatusType.Incomplete;
        }

        public ResultStatusType GetResultStatus(Segment segment, SegmentSchedule segmentSchedule)
        {
            var category = segment.ParentCategory;
            var shortSegment = category.Segments.FirstOrDefault(x => x.IsShortSegment());
            if (shortSegment != null && IsOver(shortSegment))
            {
                return ResultStatusType.Running;
            }

            var freeSegment = category.Segments.FirstOrDefault(x => x.IsFreeSegment());
            if (freeSegment != null && IsOver(freeSegment))
            {
                return ResultStatusType.Running;
            }

            var lastSegment = category.ParentEvent.GetLastSegmentOfCompetition();
            if (lastSegment != null && !lastSegment.IsFinished())
            {
                return ResultStatusType.Incomplete;
            }

            if (lastSegment == null || !lastSegment.IsOfficial())
            {
                return ResultStatusType.UNOFFICIAL;
            }

            return lastSegment.ResultStatus != CompetitionResultStatus.Cancelled ? ResultStatusType.OFFICIAL : ResultStatusType.Cancelled;
        }

        public ResultStatusType GetRankingResultStatus(Segment segment)
        {
            if (segment != null && segment.IsOfficial())
            {
                return segment.ResultStatus != CompetitionResultStatus.Cancelled ? ResultStatusType.OFFICIAL : ResultStatusType.Cancelled;
            }

            return ResultStatusType.UNCONFIRMED;
        }

        private static bool IsOver(Segment segment)
        {
            return segment.SegmentStatus == Segment.ScheduleStatus.Cancelled || segment.SegmentStatus == Segment.ScheduleStatus.Official;
        }
    }
}
