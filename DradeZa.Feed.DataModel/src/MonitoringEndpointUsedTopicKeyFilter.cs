/*
 * Holds only the two key members of MonitoringEndpointUsedTopic, ParticipantId and TopicName, and
 * converts in both directions. From a record it copies those two values; back to a record it
 * leaves every other property at its default. Implicit operators let either type be used where the
 * other is expected.
 */
using Omg.Types;
using DradeZa.Feed.DataModel;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    public class MonitoringEndpointUsedTopicKeyFilter : ITransportTypeFilter<MonitoringEndpointUsedTopic>
    {
        [Key]
        [Bound(64)]
        public string ParticipantId { get; set; } = string.Empty;
        
        [Key]
        [Bound(255)]
        public string TopicName { get; set; } = string.Empty;

        public MonitoringEndpointUsedTopicKeyFilter() {}

        /// <summary>
        /// transport must not be null, because both members are read from it directly.
        /// </summary>
        public MonitoringEndpointUsedTopicKeyFilter(MonitoringEndpointUsedTopic transport)
        {
            ParticipantId = transport.ParticipantId;
            TopicName = transport.TopicName;
        }

        /// <summary>
        /// Builds a fresh record through the parameterless constructor, so its time objects are new
        /// and its counts zero; only the two keys come from the filter.
        /// </summary>
        public MonitoringEndpointUsedTopic ToTransport()
        {
            var transport = new MonitoringEndpointUsedTopic();
            transport.ParticipantId = ParticipantId;
            transport.TopicName = TopicName;
            return transport;
        }

        public static implicit operator MonitoringEndpointUsedTopic (MonitoringEndpointUsedTopicKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator MonitoringEndpointUsedTopicKeyFilter(MonitoringEndpointUsedTopic transport)
        {
            return new MonitoringEndpointUsedTopicKeyFilter(transport);
        }
    }
}
