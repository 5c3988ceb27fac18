using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Replicator;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Models.ExternalServices;
using DradeZa.Feed.Infrastructure.Models.NetworkSettings;
using Environment = DradeZa.Feed.Infrastructure.Models.Environment;

namespace DradeZa.Feed.Infrastructure.Configurations;

/// <summary>
/// The stored configuration of one participant. It is its own <see cref="IConfiguration"/>; the
/// lists are the stored form, the enumerable properties the views the feed reads. Sport,
/// discipline and event travel in JSON as their codes.
/// </summary>
public class ParticipantConfig : IParticipantConfig, IConfiguration
{
    private static readonly BusPartitionDefinitionBuilder PartitionBuilder = new BusPartitionDefinitionBuilder();

    public string Id { get; set; }

    public Environment Environment { get; set; }

    public ParticipantType ParticipantType { get; set; }

    [JsonIgnore]
    public IConfiguration Configuration => this;

    [JsonIgnore]
    public IEvent Event { get; set; }

    [JsonIgnore]
    public ISport Sport { get; set; }

    [JsonIgnore]
    public IDiscipline Discipline { get; set; }

    [JsonProperty(nameof(Event))]
    private string EventCode
    {
        get => Event?.Code;
        set => Event = value == null ? null : Models.Event.Parse(value);
    }

    [JsonProperty(nameof(Sport))]
    private string SportCode
    {
        get => Sport?.Code;
        set => Sport = value == null ? null : Models.Sport.Parse(value);
    }

    [JsonProperty(nameof(Discipline))]
    private string DisciplineCode
    {
        get => Discipline?.Code;
        set => Discipline = value == null ? null : Models.Discipline.Parse(value);
    }

    public DateTime? LastChanged { get; set; }

    public int? DomainId { get; set; }

    public int? FailoverStratum { get; set; }

    public string FailoverGroupName { get; set; }

    public FailoverFailbackMode FailoverMode { get; set; }

    public string ParticipantName { get; set; }

    [JsonProperty("Partitions")]
    public List<string> PartitionsList { get; set; }

    /// <summary>
    /// Parsed from <see cref="PartitionsList"/> on each read; setting it replaces the list.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<IBusPartitionDefinition> Partitions
    {
        get => (PartitionsList ?? new List<string>()).Select(p => PartitionBuilder.Parse(p)).ToList();
        set => PartitionsList = value?.Select(p => p.GetBusPartitionDefinitionString()).ToList();
    }

    [JsonProperty("TopicConfigurations")]
    public List<TopicConfiguration> TopicConfigurationsList { get; set; }

    [JsonIgnore]
    public IEnumerable<ITopicConfiguration> TopicConfigurations =>
        TopicConfigurationsList ?? Enumerable.Empty<ITopicConfiguration>();

    [JsonProperty("RemoteCommandChannels")]
    public List<RemoteCommandChannelConfiguration> RemoteCommandChannelsList { get; set; }

    [JsonIgnore]
    public IEnumerable<IRemoteCommandChannelConfiguration> RemoteCommandChannels =>
        RemoteCommandChannelsList ?? Enumerable.Empty<IRemoteCommandChannelConfiguration>();

    [JsonProperty("DataModelAssemblies")]
    public List<string> DataModelAssembliesList { get; set; }

    [JsonIgnore]
    public IEnumerable<string> DataModelAssemblies => DataModelAssembliesList ?? Enumerable.Empty<string>();

    [JsonIgnore]
    public IMonitoringSettings MonitoringSettings => MonitoringSettingsValue;

    [JsonProperty(nameof(MonitoringSettings))]
    public MonitoringSettings MonitoringSettingsValue { get; set; }

    public CommunicationSettings NetworkSettings { get; set; }

    public RemoteAdminSettings RemoteAdminSettings { get; set; }

    public bool? SendHeartbeat { get; set; }

    public int? HeartBeatMultiCastGroup { get; set; }

    public int? HeartbeatCycleDuration { get; set; }

    public bool? ReceiveMarker { get; set; }

    public string LogLevel { get; set; }

    public int? TimeCodeMultiCastGroup { get; set; }

    /// <summary>
    /// Heartbeats are sent unless switched off explicitly.
    /// </summary>
    public bool DoSendHeartbeat() => SendHeartbeat ?? true;

    /// <summary>
    /// One channel per enabled topic whose transport type is among the exported types (matched
    /// by full name, then by name). Publishers and standard participants (a feed that publishes
    /// its own topics) get data publishers; subscribers, recorders and
    /// players data subscribers; replicators data replicators, except standalone ones, which have
    /// nothing to replicate for and subscribe instead. A topic without a group name is in the
    /// default group, whose name is empty, as the publisher keys its managers.
    /// </summary>
    public IEnumerable<TransportChannelConfig> GetBusConfigurations(IEnumerable<Type> exportedTypes, bool standalone)
    {
        var types = exportedTypes?.ToList() ?? new List<Type>();
        foreach (var topic in TopicConfigurations.Where(p => p.Enabled))
        {
            var transportType = types.FirstOrDefault(t => t.FullName == topic.TransportTypeName)
                                ?? types.FirstOrDefault(t => t.Name == topic.TransportTypeName);
            if (transportType == null)
            {
                continue;
            }

            Type participantType;
            Type participantConfigType;
            if (ParticipantType is ParticipantType.Publisher or ParticipantType.Standard)
            {
                participantType = typeof(DataPublisher<>).MakeGenericType(transportType);
                participantConfigType = typeof(DataPublisherConfig);
            }
            else if (ParticipantType == ParticipantType.Replicator && !standalone && !topic.SuppressReplication)
            {
                participantType = typeof(DataReplicator<>).MakeGenericType(transportType);
                participantConfigType = typeof(DataReplicatorConfig<>).MakeGenericType(transportType);
            }
            else
            {
                participantType = typeof(DataSubscriber<>).MakeGenericType(transportType);
                participantConfigType = typeof(DataSubscriberConfig<>).MakeGenericType(transportType);
            }

            yield return new TransportChannelConfig
            {
                TopicName = topic.TopicName,
                TopicGroupName = topic.TopicGroupName ?? string.Empty,
                QoS = topic.QosProfile,
                MultiCastGroup = topic.MulticastGroup,
                CoherentGroupName = topic.CoherentGroupName,
                ParticipantTransportType = transportType,
                ParticipantType = participantType,
                ParticipantConfigType = participantConfigType,
                RegisterForMonitoring = true
            };
        }
    }

    /// <summary>
    /// For each topic of the home client, the given configurations that carry a topic of the same
    /// name and transport type (names compared ignoring case).
    /// </summary>
    public static IEnumerable<KeyValuePair<ITopicConfiguration, IEnumerable<IParticipantConfig>>> GetRelatedSubscribers(IParticipantConfig homeClientConfiguration, IEnumerable<IParticipantConfig> subscriberConfigurations) =>
        GetRelated(homeClientConfiguration, subscriberConfigurations);

    public static IEnumerable<KeyValuePair<ITopicConfiguration, IEnumerable<IParticipantConfig>>> GetRelatedPublishers(IParticipantConfig homeClientConfiguration, IEnumerable<IParticipantConfig> publisherConfigurations) =>
        GetRelated(homeClientConfiguration, publisherConfigurations);

    private static IEnumerable<KeyValuePair<ITopicConfiguration, IEnumerable<IParticipantConfig>>> GetRelated(IParticipantConfig homeClientConfiguration, IEnumerable<IParticipantConfig> configurations)
    {
        var candidates = configurations?.Where(p => p?.Configuration != null).ToList() ?? new List<IParticipantConfig>();
        var homeTopics = homeClientConfiguration?.Configuration?.TopicConfigurations ?? Enumerable.Empty<ITopicConfiguration>();

        foreach (var topic in homeTopics)
        {
            var related = candidates
                .Where(c => c.Configuration.TopicConfigurations.Any(t =>
                    string.Equals(t.TopicName, topic.TopicName, StringComparison.InvariantCultureIgnoreCase) &&
                    string.Equals(t.TransportTypeName, topic.TransportTypeName, StringComparison.InvariantCultureIgnoreCase)))
                .ToList();

            yield return new KeyValuePair<ITopicConfiguration, IEnumerable<IParticipantConfig>>(topic, related);
        }
    }
}

/// <summary>
/// Stored monitoring settings; topic monitoring is on and uses no multicast group by default,
/// bus monitoring is off.
/// </summary>
public class MonitoringSettings : IMonitoringSettings
{
    public bool TsfMonitoringEnabled { get; set; } = true;

    public int TsfMonitoringMultiCastGroup { get; set; } = -1;

    public bool DmbMonitoringEnabled { get; set; }

    /// <summary>Domain of the bus monitoring; 165 unless set.</summary>
    public int DmbMonitoringDomainId { get; set; } = 165;
}
