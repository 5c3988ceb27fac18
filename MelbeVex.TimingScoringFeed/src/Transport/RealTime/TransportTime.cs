/*
 * Turns one participant's clock reading on a unit into a feed time record and publishes it on the
 * bus. The elapsed time is formatted once, and the type id comes from the clock type.
 */
using ServiceContracts;
using ServiceContracts.RunPerformance;
using MelbeVex.Infrastructure.Event.Clock;
using MelbeVex.TimingScoringFeed.Helper;
using DradeZa.Feed.ServiceContract;

namespace MelbeVex.TimingScoringFeed.Transport.RealTime;

public class TransportTime : TransportRealTimeBase, ITransportTime
{
    public void PublishTime(string unitId, string participantId, ClockInformation clockInformation)
    {
        string timingTime = clockInformation.RunningTimeSpan.ToTsfRunningTime();

        // While the clock runs, StoppedTime stays null. Once it stops, the same formatted value
        // fills both RunningTime and StoppedTime.
        var runningTime = new Time
        {
            TournamentNodeId = unitId,
            RunningTime = new BaseRunningTime
            {
                Time = timingTime
            },
            TypeId = GetTimeType(clockInformation),
            ParticipantId = participantId,
            StoppedTime = clockInformation.IsRunning
                ? null
                : new BaseRunningTime { Time = timingTime }
        };

        // The second argument is a text label that names the unit id.
        BusWrapper.Publish(runningTime, $"Running time {runningTime.TournamentNodeId}");
    }

    private static string GetTimeType(ClockInformation clockInformation)
    {
        // Clock types map to feed type ids, the warmup group being sent as "WARMUP"; any other type gives
        // an empty id.
        return clockInformation.ClockType switch
        {
            ClockType.WarmupGroup => "WARMUP",
            ClockType.Warmup => "TRAVEL",
            ClockType.RunPerformance => "RACE",
            ClockType.Judgement => "JUDGE",
            ClockType.IceResurfacing => "BREAK",
            _ => string.Empty
        };
    }
}
