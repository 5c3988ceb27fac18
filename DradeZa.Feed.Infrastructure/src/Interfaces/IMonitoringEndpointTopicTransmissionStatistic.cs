/*
 * Aggregated transmission figures for a topic: minimum, maximum, median and average times, plus
 * message counts and kilobyte volumes in each direction.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IMonitoringEndpointTopicTransmissionStatistic
{
    TimeSpan TransmissionTimeMin { get; }
    TimeSpan TransmissionTimeMax { get; }
    TimeSpan TransmissionTimeMedian { get; }
    TimeSpan TransmissionTimeAvg { get; }
    ulong SentMessages { get; }
    ulong ReceivedMessages { get; }
    decimal KbSent { get; }
    decimal KbReceive { get; }
}
