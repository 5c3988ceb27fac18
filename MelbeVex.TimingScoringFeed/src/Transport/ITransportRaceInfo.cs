/*
 * Declares race info publishing for one competitor result, a warmup group and an ice resurfacing
 * within a segment, each carrying a Segment.ScheduleStatus. It has matching removals for a warmup
 * group, an ice resurfacing and all participant race infos of a segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using DradeZa.Feed.ServiceContract;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportRaceInfo
    {
        void RemoveAllParticipantRaceInfos(Segment segment);

        /// <summary>
        /// stoppedTime is optional and nullable, so leaving it out passes null.
        /// </summary>
        void PublishRaceInfo(CompetitorResult competitorResult, Segment.ScheduleStatus scheduleStatus,
            TimeSpan? stoppedTime = null);

        void PublishRaceInfoIceResurfacing(Segment segment, int warmupGroup, int iceResurfacing,
            Segment.ScheduleStatus scheduleStatus);

        void PublishRaceInfoWarmupGroup(Segment segment, int warmupGroup, Segment.ScheduleStatus scheduleStatus);

        void RemoveIceResurfacingRaceInfo(Segment segment, int iceResurfacing);

        void RemoveWarmupGroupRaceInfo(Segment segment, int warmupGroup);

        /// <summary>
        /// The nullable return means callers must allow for nothing being found on the bus.
        /// </summary>
        RaceInfo? GetRaceInfoIceResurfacingFromBus(Segment segment, int number);
    }
}
