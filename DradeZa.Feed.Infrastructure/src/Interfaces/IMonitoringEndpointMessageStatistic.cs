/*
 * Per-second message rates: maximum, minimum and median as whole numbers, and the average as a
 * decimal.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IMonitoringEndpointMessageStatistic
{
    long MessagesPerSecMax { get; }
    long MessagePerSecMin { get; }
    long MessagesPerSecMedian { get; }
    decimal MessagesPerSecAvg { get; }
}
