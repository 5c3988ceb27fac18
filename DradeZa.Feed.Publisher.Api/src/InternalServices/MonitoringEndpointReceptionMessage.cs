using System;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Publisher.Api.InternalServices
{
    /// <summary>
    /// Plain data holder for one received sample on a monitored topic. The transmission time is the
    /// span from the sender's send time to the receive time, when the sample info carries both.
    /// </summary>
    internal class MonitoringEndpointReceptionMessage : IMonitoringEndpointTopicReceptionMessage
    {
        public string TopicName { get; set; }

        public IDataTransportType Message { get; set; }

        public DateTime TimeStamp { get; set; }

        public bool IsDelete { get; set; }

        public int InstanceCount { get; set; }

        public ISampleInfoReader SampleInfoReader { get; set; }

        public TimeSpan? TransmissionTime
        {
            get
            {
                var sampleInfo = SampleInfoReader?.GetSampleInfo();
                if (sampleInfo == null || sampleInfo.SendTime == default || sampleInfo.ReceiveTime == default)
                {
                    return null;
                }

                return sampleInfo.ReceiveTime - sampleInfo.SendTime;
            }
        }
    }
}
