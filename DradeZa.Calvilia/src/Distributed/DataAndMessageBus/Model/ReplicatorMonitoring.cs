namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    /// <summary>
    /// Monitoring information about the internal components RENLAREX Data Replication uses to perform replication (i.e. subscriber and publisher).
    /// </summary>
	public class ReplicatorMonitoring
    {
        /// <summary>
        /// Information about the publisher.
        /// </summary>
        public PublisherMonitoring MonitoringPublisher { get; internal set; }

        /// <summary>
        /// Information about the subscriber.
        /// </summary>
        public SubscriberMonitoring MonitoringSubscriber { get; internal set; }
    }
}
