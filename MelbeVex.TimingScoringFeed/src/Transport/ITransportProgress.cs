/*
 * Declares segment progress publishing: a competitor result's progress on a numbered scoreboard
 * screen, a segment-wide scoreboard screen, the screen number to use for a segment, and removal of
 * a segment's progress.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportProgress
    {
        int GetProgressScoreboardScreenNumber(Segment segment);

        void PublishProgress(CompetitorResult competitorResult, string competitorStatus, string screenName,
            int screenNumber, bool pointsToBeatNext = false, string additional = "");

        void PublishProgressScoreboardScreen(Segment segment, string screenName, int screenNumber,
            string additional = "");

        void RemoveProgress(Segment segment);
    }
}
