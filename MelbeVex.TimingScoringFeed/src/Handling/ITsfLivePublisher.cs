/*
 * Declares live publishing keyed by int segment and competitor result ids rather than domain
 * objects. It covers race info, segment progress, results, warmup groups, ice resurfacing and
 * scoreboard and TV commands, with matching removals. ITsfLivePublisherFactory creates a publisher
 * with no arguments and takes it back through its own Dispose, because the publisher interface
 * declares no Dispose of its own.
 */
using MelbeVex.SharedCommands;
using DradeZa.Feed.ServiceContract;
using static MelbeVex.Infrastructure.DomainModel.Competition.Segment;

namespace MelbeVex.TimingScoringFeed.Handling
{
    public interface ITsfLivePublisher
    {
        int GetSegmentProgressScoreboardScreenNumber(int segmentId);

        void PublishRaceInfo(int competitorResultId, ScheduleStatus scheduleStatus,
            TimeSpan? stoppedTime = null);

        void PublishRaceInfoIceResurfacing(int segmentId, int warmupGroup, int iceResurfacing,
            ScheduleStatus scheduleStatus);

        void PublishScoreBoardCommand(RemoteCommandFskScb screen);

        void PublishScbCommandWithRsc(int segmentId, ScbGraphicScreen screen, string participantId);

        /// <summary>
        /// Optional parameter defaults are bound from the type the caller compiles against, so
        /// calls through this interface get these defaults whatever an implementation declares.
        /// </summary>
        void PublishSegmentProgress(int competitorResultId, string competitorStatus, string screenName,
            int screenNumber,
            bool pointsToBeatNext = false, string additional = "");

        void PublishSegmentProgressScoreboardScreen(int segmentId, string screenName, int screenNumber,
            string additional = "");

        void PublishSegmentResult(int segmentId);

        void PublishSegmentResultOfficial(int segmentId);

        void PublishTelevisionCommand(RemoteCommandFskTv screen);

        void PublishTvCommandWithRsc(int segmentId, TvGraphicSceen screen, string participantId);

        void PublishUpdateWarmupGroup(int segmentId, int warmupGroup, ScheduleStatus scheduleStatus);

        void RemoveAllProgressInfoFor(int segmentId);

        void RemoveAllRaceInfoFor(int segmentId);

        void RemoveIceResurfacingRaceInfo(int segmentId, int iceResurfacing);

        void RemoveWarmupGroupRaceInfo(int segmentId, int warmupGroup);

        string GetUnitId(int segmentId);

        void UpdateTournamentNodes(int segmentId);

        /// <summary>
        /// The nullable return means callers must allow for no race info existing for that ice
        /// resurfacing.
        /// </summary>
        RaceInfo? GetIceResurfacingRaceInfoFromBus(int segmentId, int iceResurfacing);

        string GetParticipantId(int competitorResultId);
    }

    public interface ITsfLivePublisherFactory
    {
        ITsfLivePublisher CreateFor();

        void Dispose(ITsfLivePublisher tsfLivePublisher);
    }
}
