/*
 * Tracks participants announced on two meta topics: full participant configurations and periodic
 * heartbeats. Initialize reuses or creates a subscriber for each topic through the handler,
 * attaches the handlers below and then marks the instance initialized; the query methods throw
 * until then. Configuration updates and deletions are sorted into a publisher list or a subscriber
 * list, each guarded by a lock on the list itself, and raise added or removed events. Heartbeats
 * keep only the latest sample per participant id, and the activity queries compare that sample
 * against a time limit.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Configurations;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Models.ExternalServices;
using DradeZa.Feed.Services.Extensions;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal;

internal partial class MetaChannelSubscriber : IInternalMetaChannelSubscriber
{
	private readonly ConcurrentDictionary<string, IParticipantConfig> _configs = new ConcurrentDictionary<string, IParticipantConfig>();

	/// <summary>
	/// Holds the latest heartbeat per participant id; a participant shows up only after its first
	/// heartbeat, so one that never sent any is absent from the activity queries rather than
	/// reported as inactive.
	/// </summary>
	private readonly ConcurrentDictionary<string, ParticipantHeartbeat> _heartBeat = new ConcurrentDictionary<string, ParticipantHeartbeat>();

	private readonly IMetaChannelHandler _metaChannelHandler;

	/// <summary>
	/// Set by Initialize, either to a subscriber the handler already holds or to a newly created
	/// one; Start treats null here as a sign that Initialize has not run.
	/// </summary>
	private IDataSubscriber<ParticipantConfiguration> _metaConfigTopicSubscriber;

	private IDataSubscriber<ParticipantHeartbeat> _participantHeartbeatTopicSubscriber;

	private bool _running;

	/// <summary>
	/// The constructor creates these as observable collections; the update and delete handlers lock
	/// the list instance itself while changing it.
	/// </summary>
	public IList<IParticipantConfig> SubscriberConfigurations { get; set; }

	public IList<IParticipantConfig> PublisherConfigurations { get; set; }

	public bool Initialized { get; private set; }

	public event EventHandler<MetaChannelConfigurationChangedEventArgs> SubscriberConfigurationAdded;

	public event EventHandler<MetaChannelConfigurationChangedEventArgs> PublisherConfigurationsAdded;

	public event EventHandler<MetaChannelConfigurationChangedEventArgs> SubscriberConfigurationRemoved;

	public event EventHandler<MetaChannelConfigurationChangedEventArgs> PublisherConfigurationsRemoved;

	public event EventHandler<ParticipantHeartbeat> ParticipantHeartbeatReceived;

	public MetaChannelSubscriber(IMetaChannelHandler metaChannelHandler)
	{
		_metaChannelHandler = metaChannelHandler;
		SubscriberConfigurations = new ObservableCollection<IParticipantConfig>();
		PublisherConfigurations = new ObservableCollection<IParticipantConfig>();
	}

	/// <summary>
	/// Keeps the ids whose activity flag is false: if GetActivityState yields {A: true, B: false},
	/// the result is just B. The state dictionary is built when this is called, but the filtering
	/// runs on enumeration.
	/// </summary>
	public IEnumerable<string> GetInactiveParticipantIds(ushort maxSecondsOfInactivity)
	{
		Ensure.That(Initialized, "Initialized").Is(expected: true);
		return from x in GetActivityState(maxSecondsOfInactivity)
			where !x.Value
			select x.Key;
	}

	/// <summary>
	/// Snapshots each known participant as its id mapped to the negation of IsParticipantInactive
	/// on its last send time, so true means active under the given limit.
	/// </summary>
	public IDictionary<string, bool> GetActivityState(double maxSecondsOfInactivity)
	{
		Ensure.That(Initialized, "Initialized").Is(expected: true);
		return _heartBeat.ToDictionary((KeyValuePair<string, ParticipantHeartbeat> x) => x.Key, (KeyValuePair<string, ParticipantHeartbeat> x) => !x.Value.LastSend.IsParticipantInactive(maxSecondsOfInactivity));
	}

	public IEnumerable<IParticipantConfig> GetAllParticipantConfigurations()
	{
		Ensure.That(Initialized, "Initialized").Is(expected: true);
		// Builds fresh configurations from the topic's current data instances, not from the
		// publisher and subscriber lists; Select is deferred, so the conversion runs each time the
		// result is enumerated.
		return _metaConfigTopicSubscriber.DataInstances.Select(CreateConfiguration);
	}

	public void Initialize()
	{
		// An existing subscriber for this type is reused; otherwise one is created on the fixed
		// topic with reliable, long-lived history QoS.
		if (!_metaChannelHandler.SubscriberExist<ParticipantConfiguration>(out _metaConfigTopicSubscriber))
		{
			_metaConfigTopicSubscriber = (IDataSubscriber<ParticipantConfiguration>)_metaChannelHandler.CreateSubscriber<ParticipantConfiguration>(new TransportChannelConfig
			{
				TopicName = "STF-ParticipantConfiguration",
				QoS = QosProfile.ReliableKeepLastLongLiveAndHistory
			});
		}
		_metaConfigTopicSubscriber.DataInstanceUpdated += DataInstanceUpdated;
		_metaConfigTopicSubscriber.DataInstanceDeleted += DataInstanceDeleted;
		// Heartbeats use best-effort delivery with minimal history, and only updates are handled;
		// this topic gets no delete handler.
		if (!_metaChannelHandler.SubscriberExist<ParticipantHeartbeat>(out _participantHeartbeatTopicSubscriber))
		{
			_participantHeartbeatTopicSubscriber = (IDataSubscriber<ParticipantHeartbeat>)_metaChannelHandler.CreateSubscriber<ParticipantHeartbeat>(new TransportChannelConfig
			{
				TopicName = "STF-ParticipantHeartbeat",
				QoS = QosProfile.BestEffortKeepLastShortLifeAndMinimalHistory
			});
		}
		_participantHeartbeatTopicSubscriber.DataInstanceUpdated += ParticipantHeartBeatReceived;
		// Set only after both subscribers exist and their handlers are attached, which the Ensure
		// checks in the query methods rely on.
		Initialized = true;
	}

	/// <summary>
	/// A participant's configuration arrived or changed: it replaces any earlier one with the same
	/// id in the publisher list (publishers) or the subscriber list (every other type), and the
	/// matching added event is raised.
	/// </summary>
	private void DataInstanceUpdated(object sender, IDataInstanceUpdatedEventArgs<ParticipantConfiguration> e)
	{
		var configuration = CreateConfiguration(e.DataSample);
		var isPublisher = configuration.ParticipantType == ParticipantType.Publisher || configuration.ParticipantType == ParticipantType.PublisherSubscriber;
		var list = isPublisher ? PublisherConfigurations : SubscriberConfigurations;
		lock (list)
		{
			var existing = list.FirstOrDefault(c => c.Id == configuration.Id);
			if (existing != null)
			{
				list.Remove(existing);
			}
			list.Add(configuration);
		}
		// The events are raised after the lock is released, so handlers run while the list is not
		// held.
		if (isPublisher)
		{
			OnPublisherConfigurationAdded(new MetaChannelConfigurationChangedEventArgs(configuration));
		}
		else
		{
			OnSubscriberConfigurationAdded(new MetaChannelConfigurationChangedEventArgs(configuration));
		}
	}

	/// <summary>
	/// A participant's configuration was withdrawn: it is taken out of whichever list holds it and
	/// the matching removed event is raised.
	/// </summary>
	private void DataInstanceDeleted(object sender, IDataInstanceDeletedEventArgs<ParticipantConfiguration> e)
	{
		var id = e.DataSample.Id;
		IParticipantConfig removed;
		// The publisher list is searched first; a hit raises the publisher event and returns, so
		// the subscriber list is searched only when no publisher has this id. An id found in
		// neither list raises nothing.
		lock (PublisherConfigurations)
		{
			removed = PublisherConfigurations.FirstOrDefault(c => c.Id == id);
			if (removed != null)
			{
				PublisherConfigurations.Remove(removed);
			}
		}
		if (removed != null)
		{
			OnPublisherConfigurationRemoved(new MetaChannelConfigurationChangedEventArgs(removed));
			return;
		}
		lock (SubscriberConfigurations)
		{
			removed = SubscriberConfigurations.FirstOrDefault(c => c.Id == id);
			if (removed != null)
			{
				SubscriberConfigurations.Remove(removed);
			}
		}
		if (removed != null)
		{
			OnSubscriberConfigurationRemoved(new MetaChannelConfigurationChangedEventArgs(removed));
		}
	}

	private void ParticipantHeartBeatReceived(object sender, IDataInstanceUpdatedEventArgs<ParticipantHeartbeat> e)
	{
		// Arrival order decides: the incoming sample replaces the stored one whatever its LastSend
		// value, and the event fires for every sample.
		_heartBeat.AddOrUpdate(e.DataSample.Id, e.DataSample, (string s, ParticipantHeartbeat heartbeat) => e.DataSample);
		this.ParticipantHeartbeatReceived?.Invoke(this, e.DataSample);
	}

	public void Start()
	{
		// Start only sets the running flag, and runs Initialize first when no configuration
		// subscriber has been set; calling Start again while running does nothing.
		if (!_running)
		{
			if (_metaConfigTopicSubscriber == null)
			{
				Initialize();
			}
			_running = true;
		}
	}

	public void Stop()
	{
		// Throws when Initialize has not run; otherwise it only clears the running flag.
		Ensure.That(Initialized, "Initialized").Is(expected: true);
		if (_running)
		{
			_running = false;
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
	}

	protected virtual void OnSubscriberConfigurationAdded(MetaChannelConfigurationChangedEventArgs e)
	{
		this.SubscriberConfigurationAdded?.Invoke(this, e);
	}

	protected virtual void OnPublisherConfigurationAdded(MetaChannelConfigurationChangedEventArgs e)
	{
		this.PublisherConfigurationsAdded?.Invoke(this, e);
	}

	protected virtual void OnSubscriberConfigurationRemoved(MetaChannelConfigurationChangedEventArgs e)
	{
		this.SubscriberConfigurationRemoved?.Invoke(this, e);
	}

	protected virtual void OnPublisherConfigurationRemoved(MetaChannelConfigurationChangedEventArgs e)
	{
		this.PublisherConfigurationsRemoved?.Invoke(this, e);
	}

	protected virtual void Dispose(bool disposing)
	{
		// Stop is called only while running, so disposing an instance that was never started skips
		// Stop's Initialized check.
		if (disposing && _running)
		{
			Stop();
		}
	}

	private IParticipantConfig CreateConfiguration(ParticipantConfiguration busParticipantConfig)
	{
		Ensure.That(busParticipantConfig, "busParticipantConfig").IsNotNull();
		// The type is matched by name, case-insensitively, between the two enums; a name that
		// fails to parse becomes Undefined.
		if (!Enum.TryParse<ParticipantType>(busParticipantConfig.ParticipantType.ToString(), ignoreCase: true, out var result))
		{
			result = ParticipantType.Undefined;
		}
		BusPartitionDefinitionBuilder busPartitionDefinitionBuilder = new BusPartitionDefinitionBuilder();
		// Environment and QoS values are cast by their numeric value rather than matched by name.
		// Missing source collections become empty lists. Every topic configuration is enabled,
		// with SuppressReplication the inverse of IsReplicated. Partitions stays a deferred
		// sequence, so each partition string is parsed when it is enumerated.
		ParticipantConfig participantConfig = new ParticipantConfig
		{
			Id = busParticipantConfig.Id,
			Environment = (Infrastructure.Models.Environment)busParticipantConfig.Environment,
			Event = Infrastructure.Models.Event.Parse(busParticipantConfig.EventCode),
			Sport = Sport.Parse(busParticipantConfig.SportCode),
			Discipline = Discipline.Parse(busParticipantConfig.DisciplineCode),
			DomainId = busParticipantConfig.DomainId,
			FailoverStratum = busParticipantConfig.FailoverStratum,
			FailoverGroupName = busParticipantConfig.FailoverGroupName,
			ParticipantName = busParticipantConfig.ParticipantName,
			DataModelAssembliesList = (busParticipantConfig.DataContractConfigurations?.Select((DataContractConfiguration d) => d.FullName).ToList() ?? new List<string>()),
			Partitions = (busParticipantConfig.Partitions?.Select((string p) => busPartitionDefinitionBuilder.Parse(p)) ?? new List<IBusPartitionDefinition>()),
			ParticipantType = result,
			TopicConfigurationsList = (busParticipantConfig.TopicConfigurations?.Select((DataModel.TopicConfiguration t) => new Infrastructure.Configurations.TopicConfiguration
			{
				AssemblyString = t.AssemblyFullName,
				Enabled = true,
				MulticastGroup = t.MulticastGroup,
				QosProfile = (QosProfile)t.QosProfile,
				TopicGroupName = t.TopicGroupName,
				TopicName = t.TopicName,
				TransportTypeName = t.TransportTypeName,
				CoherentGroupName = t.CoherentGroupName,
				SuppressReplication = !t.IsReplicated
			}).ToList() ?? new List<Infrastructure.Configurations.TopicConfiguration>())
		};
		// Without a remote command configuration, RemoteCommandChannelsList keeps the
		// ParticipantConfig default; with one, each channel's allowed payload types are copied
		// into a new list.
		if (busParticipantConfig.RemoteCommandConfiguration != null)
		{
			participantConfig.RemoteCommandChannelsList = busParticipantConfig.RemoteCommandConfiguration.Select((DataModel.RemoteCommandChannelConfiguration x) => new Infrastructure.Models.ExternalServices.RemoteCommandChannelConfiguration
			{
				TopicName = x.TopicName,
				ChannelName = x.ChannelName,
				MultiCastGroup = x.MulticastGroup,
				PayloadTypeFullNames = x.AllowedPayloadTypes.ToList(),
				TimeToLive = x.TimeToLive
			}).ToList();
		}
		return participantConfig;
	}
}
