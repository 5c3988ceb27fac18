using System;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// A topic that a participant offers, with its QoS and the transport type loaded for it.
/// </summary>
public class TopicDto
{
    public string TopicName { get; set; }

    public QosProfile QoS { get; set; }

    public Type LoadedType { get; set; }
}
