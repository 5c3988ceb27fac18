/*
 * Groups the publisher-side and subscriber-side monitoring objects, which only code inside this
 * assembly can assign.
 */
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class ReplicatorMonitoring
    {
        public PublisherMonitoring MonitoringPublisher { get; internal set; }
        public SubscriberMonitoring MonitoringSubscriber { get; internal set; }
    }
}
