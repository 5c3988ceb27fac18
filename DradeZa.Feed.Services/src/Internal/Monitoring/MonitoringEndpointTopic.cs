/*
 * Plain settable record of one monitored topic: name, transport type name, data model assembly,
 * multicast group, QoS profile, a used flag and a details object.
 */
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointTopic : IMonitoringEndpointTopic
    {
        public string TopicName { get; set; }

        public string TransportTypeName { get; set; }

        public IMonitoringEndpointDataModelAssembly DataModelAssembly { get; set; }

        public int MulticastGroup { get; set; }

        public QosProfile QosProfile { get; set; }

        public bool Used { get; set; }

        public IMonitoringEndpointTopicDetails Details { get; set; }
    }
}
