/*
 * Per-second message-rate figures. Min, max and median are whole long values, while the average is
 * a decimal so it can carry a fractional rate.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointMessageStatistic : IMonitoringEndpointMessageStatistic
    {
        public long MessagesPerSecMax { get; set; }
        public long MessagePerSecMin { get; set; }
        public long MessagesPerSecMedian { get; set; }
        public decimal MessagesPerSecAvg { get; set; }
    }
}
