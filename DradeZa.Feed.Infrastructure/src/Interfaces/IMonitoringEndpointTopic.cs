/*
 * Read-only view of one topic a monitoring endpoint hosts: transport type, optional data-model
 * assembly, multicast group, QoS profile, usage flag and optional details.
 */
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IMonitoringEndpointTopic
{
    string TopicName { get; }

    string TransportTypeName { get; }

    IMonitoringEndpointDataModelAssembly? DataModelAssembly { get; }

    int MulticastGroup { get; }

    QosProfile QosProfile { get; }

    bool Used { get; }

    IMonitoringEndpointTopicDetails? Details { get; }
}
