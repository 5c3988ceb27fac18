/*
 * Declares which result status to report for a segment's start list, its results and its ranking;
 * only the results case also receives the segment's schedule.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;

namespace MelbeVex.TimingScoringFeed.Helper
{
    public interface ITsfResultStatusCumulative
    {
        ResultStatusType GetStartListResultStatus(Segment segment);
        ResultStatusType GetResultStatus(Segment segment, SegmentSchedule segmentSchedule);
        ResultStatusType GetRankingResultStatus(Segment segment);
    }

    /// <summary>
    /// Hands out separate non-team and team variants, and Release takes an instance back once the
    /// caller is done with it.
    /// </summary>
    public interface ITsfResultStatusCumulativeFactory
    {
        ITsfResultStatusCumulative GetTsfResultStatusCumulativeNonTeam();
        ITsfResultStatusCumulative GetTsfResultStatusCumulativeTeam();

        void Release(ITsfResultStatusCumulative cumulative);
    }
}
