namespace DradeZa.Feed.Infrastructure.Interfaces;

using System.Collections.Generic;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

/// <summary>
/// Provides the configuration of a participant.
/// </summary>
public interface IConfiguration
{
    /// <summary>
    /// Gets the domain id.
    /// </summary>
    int? DomainId { get; }

    /// <summary>
    /// Gets the failover stratum.
    /// </summary>
    int? FailoverStratum { get; }

    /// <summary>
    /// Gets the participant name.
    /// </summary>
    string ParticipantName { get; }

    /// <summary>
    /// Gets the partitions.
    /// </summary>
    IEnumerable<IBusPartitionDefinition> Partitions { get; }

    /// <summary>
    /// Gets the topic configurations.
    /// </summary>
    IEnumerable<ITopicConfiguration> TopicConfigurations { get; }

    /// <summary>
    /// Gets the remote command channels.
    /// </summary>
    IEnumerable<IRemoteCommandChannelConfiguration> RemoteCommandChannels { get; }

    /// <summary>
    /// Gets the failover group name.
    /// </summary>
    string FailoverGroupName { get; }

    /// <summary>
    /// Gets the failover mode.
    /// </summary>
    FailoverFailbackMode FailoverMode { get; }

    /// <summary>
    /// Gets the monitoring settings.
    /// </summary>
    DradeZa.Feed.Infrastructure.Configurations.IMonitoringSettings MonitoringSettings { get; }

    /// <summary>
    /// Gets the data model assemblies.
    /// </summary>
    IEnumerable<string> DataModelAssemblies { get; }
}
