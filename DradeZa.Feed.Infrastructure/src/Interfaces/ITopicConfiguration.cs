/*
 * Read-only settings for one topic: transport type and assembly, multicast group, enable flag, QoS
 * profile, topic and coherent group names, replication suppression, optional time-based filtering
 * and an optional cap on publish rate.
 */
using DradeZa.Feed.Infrastructure.Models;
using System;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface ITopicConfiguration
{
    string TopicName { get; }
    string TransportTypeName { get; }
    string AssemblyString { get; }
    int MulticastGroup { get; }
    bool Enabled { get; }
    QosProfile QosProfile { get; }
    string TopicGroupName { get; }
    bool SuppressReplication { get; }
    string CoherentGroupName { get; }
    int? TimeBaseFiltering { get; }
    /// <summary>
    /// Null when the publish frequency is not limited.
    /// </summary>
    TimeSpan? MaxFrequency { get; }
}
