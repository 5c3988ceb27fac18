/*
 * Plain settable record of a topic's transmission times as min, max, median and average, plus sent
 * and received message counts and the sent and received Kb amounts.
 */
using System;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointTopicTransmissionStatistic : IMonitoringEndpointTopicTransmissionStatistic
    {
        public TimeSpan TransmissionTimeMin { get; set; }

        public TimeSpan TransmissionTimeMax { get; set; }

        public TimeSpan TransmissionTimeMedian { get; set; }

        public TimeSpan TransmissionTimeAvg { get; set; }

        public ulong SentMessages { get; set; }

        public ulong ReceivedMessages { get; set; }

        public decimal KbSent { get; set; }

        public decimal KbReceive { get; set; }
    }
}
