using System;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// Describes one bus channel: the topic, the participant and config types to build and the
/// transport type it carries, with its QoS and multicast group (-1 for none).
/// </summary>
public class TransportChannelConfig
{
    public string TopicName { get; set; }

    public string TopicGroupName { get; set; }

    public Type ParticipantType { get; set; }

    public Type ParticipantConfigType { get; set; }

    public Type ParticipantTransportType { get; set; }

    public Type FilterType { get; set; }

    public QosProfile QoS { get; set; }

    public int MultiCastGroup { get; set; } = -1;

    public string CoherentGroupName { get; set; }

    public bool RegisterForMonitoring { get; set; }
}
