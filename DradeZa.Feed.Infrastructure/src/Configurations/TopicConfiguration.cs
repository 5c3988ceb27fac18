/*
 * Holds one topic's settings as plain settable properties, built either empty, for filling from
 * the configuration file, or as a copy of any ITopicConfiguration. Nothing is validated, so values
 * arrive as given. Nullable members keep null as "no value given", and MulticastGroup starts at -1
 * when nothing sets it.
 */
using System;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Infrastructure.Configurations;

/// <summary>
/// A topic of a participant configuration as stored in the configuration file.
/// </summary>
public class TopicConfiguration : ITopicConfiguration
{
    public TopicConfiguration()
    {
    }

    /// <summary>
    /// Copies every value of the given topic configuration.
    /// </summary>
    public TopicConfiguration(ITopicConfiguration source)
    {
        // Every interface value is copied one by one; a property added to ITopicConfiguration must
        // also be added here, or copies will silently lose it.
        TopicName = source.TopicName;
        TransportTypeName = source.TransportTypeName;
        AssemblyString = source.AssemblyString;
        MulticastGroup = source.MulticastGroup;
        Enabled = source.Enabled;
        QosProfile = source.QosProfile;
        TopicGroupName = source.TopicGroupName;
        SuppressReplication = source.SuppressReplication;
        CoherentGroupName = source.CoherentGroupName;
        TimeBaseFiltering = source.TimeBaseFiltering;
        MaxFrequency = source.MaxFrequency;
    }

    public string TopicName { get; set; }

    public string TransportTypeName { get; set; }

    public string AssemblyString { get; set; }

    /// <summary>
    /// A new or deserialized instance without this setting reads -1, not 0.
    /// </summary>
    public int MulticastGroup { get; set; } = -1;

    public bool Enabled { get; set; }

    public QosProfile QosProfile { get; set; }

    public string TopicGroupName { get; set; }

    public bool SuppressReplication { get; set; }

    public string CoherentGroupName { get; set; }

    /// <summary>
    /// Null means no value was given; the copy keeps that null.
    /// </summary>
    public int? TimeBaseFiltering { get; set; }

    public TimeSpan? MaxFrequency { get; set; }
}
