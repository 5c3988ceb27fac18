/*
 * Computes cumulative statuses for team events. The result depends on the state of the category's
 * short and free segments and on the last segment of the whole competition, not just on the
 * segment passed in.
 */
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using CompetitionResultStatus = MelbeVex.Infrastructure.DomainModel.Competition.ResultStatus;

namespace MelbeVex.Odf.Builder
{
    public class ResultStatusCumulativeTeam : IResultStatusCumulative
    {
        /// <summary>
        /// This applies the same rule as the non-team variant: an official last segment of the
        /// category gives OFFICIAL or Cancelled, and anything else gives UNCONFIRMED.
        /// </summary>
        public ResultStatusType GetRankingResultStatus(Category category)
        {
            var segment = category.GetLastSegment();
            if (segment != null && segment.IsOfficial())
            {
                return segment.ResultStatus != CompetitionResultStatus.Cancelled ? ResultStatusType.OFFICIAL : ResultStatusType.Cancelled;
            }
            return ResultStatusType.UNCONFIRMED;
        }
        /// <summary>
        /// Checks run in order and the first match wins. A short segment that is cancelled or
        /// official gives Running, and then the same test applies to a free segment. Next, an
        /// unfinished last segment of the competition gives Incomplete, and a missing or unofficial
        /// one gives UNOFFICIAL. Otherwise that segment's own status decides between OFFICIAL and
        /// Cancelled. The argument is used only to reach its category, and segmentSchedule is not
        /// read.
        /// </summary>
        public ResultStatusType GetResultStatus(Segment segment, SegmentSchedule segmentSchedule)
        {
            var category = segment.ParentCategory;
            var shortSegment = category.Segments.FirstOrDefault(x => x.IsShortSegment());
            if (shortSegment != null)
            {
                if(shortSegment.SegmentStatus == Segment.ScheduleStatus.Cancelled || shortSegment.SegmentStatus == Segment.ScheduleStatus.Official)
                {
                    return ResultStatusType.Running;
                }
            }
            var freeSegment = category.Segments.FirstOrDefault(x => x.IsFreeSegment());
            if (freeSegment != null)
            {
                if (freeSegment.SegmentStatus == Segment.ScheduleStatus.Cancelled || freeSegment.SegmentStatus == Segment.ScheduleStatus.Official)
                {
                    return ResultStatusType.Running;
                }
            }
            var lastSegment = category.ParentEvent.GetLastSegmentOfCompetition();
            if (lastSegment != null && !lastSegment.IsFinished())
            {
                return ResultStatusType.Incomplete;
            }
            if (lastSegment == null || !lastSegment.IsOfficial())
                return ResultStatusType.UNOFFICIAL;
            return  lastSegment.ResultStatus != CompetitionResultStatus.Cancelled  ? ResultStatusType.OFFICIAL : ResultStatusType.Cancelled;
        }
        /// <summary>
        /// A start list for the first segment is Prepared; for any later segment it is Incomplete.
        /// </summary>
        public ResultStatusType GetStartListResultStatus(Segment segment)
        {
            return segment.IsFirstSegment() ? ResultStatusType.Prepared : ResultStatusType.Incomplete;
        }
    }
}
