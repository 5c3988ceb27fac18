/*
 * Mutable data holder for bus-level figures: sent and received kilobyte counts and memory usage as
 * decimals, plus separate send and receive message statistics held through an interface.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointBusDetails : IMonitoringEndpointBusDetails
    {
        public decimal KbSent { get; set; }

        public decimal KbReceive { get; set; }

        public decimal MemoryUsage { get; set; }

        public IMonitoringEndpointMessageStatistic MessageSendStatistic { get; set; }

        public IMonitoringEndpointMessageStatistic MessageReceiveStatistic { get; set; }
    }
}
