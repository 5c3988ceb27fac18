/*
 * Converts a single segment's status into a category-wide status for non-team events, based on
 * where the segment sits among the category's segments. GetResultStatus relies on the ResultStatus
 * property, which must be set first.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using CompetitionResultStatus = MelbeVex.Infrastructure.DomainModel.Competition.ResultStatus;

namespace MelbeVex.Odf.Builder
{
    public class ResultStatusCumulativeNonTeam : IResultStatusCumulative
    {
        public IResultStatus ResultStatus { get; set; }
        /// <summary>
        /// Only an official last segment yields a final state: OFFICIAL, or Cancelled when that
        /// segment was cancelled. A missing or unofficial last segment gives UNCONFIRMED.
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
        public ResultStatusType GetResultStatus(Segment segment, SegmentSchedule segmentSchedule)
        {
            var isFirstSegment = segment.IsFirstSegment();
            var isLastSegment = segment.IsLastSegment();
            var resultStatus = ResultStatus.GetResultStatus(segment, segmentSchedule);
            // For example, an OFFICIAL first segment of two becomes Incomplete, while the same
            // status on the last segment stays OFFICIAL. Prepared stays Prepared only on the first
            // segment and becomes Incomplete on later ones. Any status not listed, such as Running
            // or Incomplete, becomes Running.
            switch (resultStatus)
            {
                case ResultStatusType.Prepared:
                    return isFirstSegment ? ResultStatusType.Prepared : ResultStatusType.Incomplete;
                case ResultStatusType.OFFICIAL:
                case ResultStatusType.UNOFFICIAL:
                case ResultStatusType.Cancelled:
                    return isLastSegment ? resultStatus : ResultStatusType.Incomplete;
                default:
                    return ResultStatusType.Running;
            }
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
