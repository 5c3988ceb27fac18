/*
 * Plain settable record of a topic's transmission statistic, its last send and receive times and
 * its instance count, each of which may be null.
 */
using System;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointTopicDetails : IMonitoringEndpointTopicDetails
    {
        public IMonitoringEndpointTopicTransmissionStatistic TransmissionStatistic { get; set; }

        public DateTime? LastSent { get; set; }

        public DateTime? LastReceived { get; set; }

        public ulong? InstanceCount { get; set; }
    }
}
