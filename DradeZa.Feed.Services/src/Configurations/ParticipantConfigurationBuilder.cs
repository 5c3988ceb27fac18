/*
 * Builds and checks the participant configuration for one event. From wraps an existing
 * ParticipantConfig; New creates one aimed at the event context's environment, sport, discipline
 * and event, with failover on startup. The setters and the Add/Delete methods change that one
 * ParticipantConfig in place and throw at once on bad input. Test then lists, as messages, each
 * rule it checks that the whole configuration breaks. IsValid and Save both run Test, and Save
 * calls the configuration handler only when Test returns no message. Topics can be added only
 * after a participant type is set, because the topic check throws while the type is undefined.
 */
namespace DradeZa.Feed.Services.Configurations;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EnsureThat;
using Infrastructure.Configurations;
using Infrastructure.Interfaces;
using Infrastructure.Models;
using Infrastructure.ResultTypes;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

internal class ParticipantConfigurationBuilder : IParticipantConfigurationBuilder
{
	/// <summary>
	/// The configuration being built. GetParticipantConfiguration returns this same instance, so
	/// callers holding it see every later change made through the builder.
	/// </summary>
	private readonly ParticipantConfig _participantConfig;
	/// <summary>
	/// Read only by Test, which compares its staging environment and its sport, discipline and
	/// event codes with the configuration.
	/// </summary>
	private readonly IEventContext     _eventContext;

	/// <summary>
	/// Receives the Save call, but only after Test has found nothing.
	/// </summary>
	private readonly IParticipantConfigurationHandler _configurationHandler;

	/// <summary>
	/// Private, so instances come only through From or New.
	/// </summary>
	private ParticipantConfigurationBuilder(
		ParticipantConfig                 participantConfig,
		IEventContext                     eventContext,
		IParticipantConfigurationHandler configurationHandler)
	{
		Ensure.That(participantConfig, nameof(participantConfig)).IsNotNull();
		Ensure.That(configurationHandler, nameof(configurationHandler)).IsNotNull();

		_participantConfig         = participantConfig;
		_eventContext              = eventContext;
		_configurationHandler      = configurationHandler;
	}
	
	/// <summary>
	/// Domain ids run from 1 to 201 inclusive; SetDomainId enforces this range and Test reports
	/// values outside it.
	/// </summary>
	private const int MIN_DOMAIN_ID = 01;
	private const int MAX_DOMAIN_ID = 201;

	/// <summary>
	/// Decides whether a new topic may join the list. Distributors and V2 adapters accept any
	/// topic; Feed, Standard and V1 adapters allow a transport type more than once only in distinct topic
	/// groups. Throws rather than returning false, so the false branch in the caller is never
	/// reached.
	/// </summary>
	private bool CheckTopicIsValid(
		ParticipantType                     participantType,
		IEnumerable<ITopicConfiguration>    topics,
		ITopicConfiguration                 topicConfiguration)
	{
		// Undefined, and any type not listed here, falls to the default branch.
		switch (participantType)
		{
			case ParticipantType.Distributor :
			case ParticipantType.V2Adapter :
				return true;

			case ParticipantType.Feed:
			case ParticipantType.Standard:
			case ParticipantType.V1Adapter :
				// Transport type names compare case-insensitively, so an existing topic of type
				// 'T' and a new one of type 't' count as the same type.
				var topicsOfSameTypenameSpace = topics.Where(x => x.TransportTypeName.Equals(topicConfiguration.TransportTypeName, StringComparison.InvariantCultureIgnoreCase)).ToList();
				// can register as many topics, which are compatible to any others as possible
				if (topicsOfSameTypenameSpace.Count == 0)
				{
					return true;
				}

				// Group names compare case-sensitively, with null taken as empty. Existing T with
				// no group plus a new T with group '' throws, while T in group 'G' beside T in
				// group 'H' is accepted.
				if (topicsOfSameTypenameSpace.Any(p => (p.TopicGroupName ?? string.Empty).Equals(topicConfiguration.TopicGroupName ?? string.Empty)))
				{
					throw new ArgumentException(
					 $"Transport type {topicConfiguration.TransportTypeName} for the given group {topicConfiguration.TopicGroupName} is already registered.");
				}

				return true;

			default:
				// Thrown while the participant type is still unset, so SetParticipantType must run
				// before AddTopicConfiguration.
				throw new ArgumentException("Definition of participant type needs to be done first.");
		}
	}

	public static IParticipantConfigurationBuilder From(
		ParticipantConfig                 participantConfig,
		IEventContext                     eventContext,
		IParticipantConfigurationHandler configurationHandler) =>
			new ParticipantConfigurationBuilder(participantConfig, eventContext, configurationHandler);

	public static IParticipantConfigurationBuilder New(
		string                            participantName,
		IEventContext                     eventContext,
		IParticipantConfigurationHandler configurationHandler)
	{
		// Copies the targeting fields straight from the context, so the four targeting checks in
		// Test agree when the builder is created.
		var participantConfig = new ParticipantConfig
		{
			Environment      = eventContext.Staging.Environment,
			Sport            = eventContext.Sport,
			Discipline       = eventContext.Discipline,
			Event            = eventContext.Event,
			ParticipantName  = participantName,

			FailoverMode = FailoverFailbackMode.FailoverOnStartup

		};

		var instance = new ParticipantConfigurationBuilder(participantConfig, eventContext, configurationHandler);

		return instance;
	}

	/// <summary>
	/// Any stops the lazy Test sequence at its first message, so the remaining checks do not run.
	/// </summary>
	public bool IsValid() => !this.Test().Any();

	/// <summary>
	/// Yields messages lazily as the caller enumerates; an empty sequence means valid. In C# a
	/// comparison with a null DomainId or FailoverStratum is false, so a missing value produces
	/// only its 'can not be empty' message.
	/// </summary>
	public IEnumerable<string> Test()
	{
		if (_eventContext.Staging?.Environment != _participantConfig.Environment)
		{
			yield return "Participant configuration doesn't target to specified environment.";
		}

		// Codes are compared, not objects. A null sport on one side and a non-null code on the
		// other counts as a mismatch.
		if (_eventContext.Sport?.Code != _participantConfig.Sport?.Code)
		{
			yield return "Participant configuration doesn't target to specified sport.";
		}

		if (_eventContext.Discipline?.Code != _participantConfig.Discipline?.Code)
		{
			yield return "Participant configuration doesn't target to specified discipline.";
		}

		if (_eventContext.Event?.Code != _participantConfig.Event?.Code)
		{
			yield return "Participant configuration doesn't target to the specified event.";
		}

		if (_participantConfig.ParticipantType == ParticipantType.Undefined)
		{
			yield return "Participant Type can not be 'Undefined'.";
		}

		if (string.IsNullOrWhiteSpace(_participantConfig.ParticipantName))
		{
			yield return "Participant Name can not be null or empty.";
		}

		if (!_participantConfig.DomainId.HasValue)
		{
			yield return "Domain Id can not be empty.";
		}

		if (_participantConfig.DomainId < MIN_DOMAIN_ID)
		{
			yield return $"Domain Id must be at least {MIN_DOMAIN_ID}.";
		}

		if (_participantConfig.DomainId > MAX_DOMAIN_ID)
		{
			yield return $"Domain Id can not be greater than {MAX_DOMAIN_ID}.";
		}

		if (!_participantConfig.FailoverStratum.HasValue)
		{
			yield return "Fail over stratum can not be empty.";
		}

		// A stratum from 0 to 3 needs a defined failover mode. For example, stratum 2 with mode
		// Undefined yields this message, and stratum -1 does not.
		if (_participantConfig.FailoverStratum is > -1 and <= 3 &&
            _participantConfig.FailoverMode == FailoverFailbackMode.Undefined)
		{
			yield return "Fail over mode is not defined.";
		}

		// For Feed participants, stratum -1 means stand-alone, so a failover group name conflicts
		// with it.
		if (_participantConfig.ParticipantType == ParticipantType.Feed &&
            _participantConfig.FailoverStratum == -1 &&
            !string.IsNullOrEmpty(_participantConfig.FailoverGroupName))
		{
			yield return "Fail over group is specified, but participant is configured as stand alone.";
		}

		if (_participantConfig.FailoverStratum < -1)
		{
			yield return $"Fail over stratum must be at least {-1}.";
		}

		if (_participantConfig.FailoverStratum > 3)
		{
			yield return "Fail over stratum can not be greater than 3.";
		}

		// Worded like a warning, but it still makes IsValid false and blocks Save.
		if (_participantConfig.ParticipantType == ParticipantType.Feed &&
		    _participantConfig.FailoverStratum > -1 &&
		    string.IsNullOrEmpty(_participantConfig.FailoverGroupName))
		{
			yield return "Fail over stratum is specified, but fail over group name is empty, so the high availability feature will not be active.";
		}

		// The partition, data model and compatibility checks run only when at least one topic is
		// configured.
		bool topicsAreConfigured = _participantConfig.TopicConfigurations?.Any() ?? false;
		if (topicsAreConfigured)
		{
			bool partitionsListDefined = _participantConfig.Partitions?.Any() ?? false;
			if (!partitionsListDefined)
			{
				yield return "Partitions list can not be empty.";
			}

			bool dataModelsAreProvided = _participantConfig.DataModelAssembliesList?.Any() ?? false;
			if (!dataModelsAreProvided)
			{
				yield return "Case of configured topics, Data model contracts cannot be empty.";
			}

			var nonCompatibleTopicConfigurations = new List<ITopicConfiguration>();
			// The Select is deferred, so the data model strings are parsed again for each topic. A
			// malformed string throws while the caller enumerates Test.
			var dataModelAssemblyNames = _participantConfig.DataModelAssembliesList?.Select(x => new AssemblyName(x)) ??
			                             Enumerable.Empty<AssemblyName>();
			foreach (ITopicConfiguration topicConfiguration in _participantConfig.TopicConfigurations)
			{
				var topicAssemblyName = new AssemblyName(topicConfiguration.AssemblyString);
				// Version is null when the string has none; such a string counts as not matching.
				if (!dataModelAssemblyNames.Any(dma => string.Equals(dma.Name, topicAssemblyName.Name,  StringComparison.InvariantCultureIgnoreCase) &&
				                                       dma.Version != null && topicAssemblyName.Version != null &&
				                                       dma.Version.Major == topicAssemblyName.Version.Major &&
				                                       dma.Version.Minor == topicAssemblyName.Version.Minor))
				{
					nonCompatibleTopicConfigurations.Add(topicConfiguration);
				}
			}

			if (nonCompatibleTopicConfigurations.Any())
			{
				// Only the first incompatible topic is named, for example "Orders => Models
				// 2.4.*.*"; the others are only counted as a reason for the single message.
				var firstNonCompatibleTopicConfiguration = new AssemblyName(nonCompatibleTopicConfigurations.First().AssemblyString);
				var example = $"{nonCompatibleTopicConfigurations.First().TopicName} => {firstNonCompatibleTopicConfiguration.Name} {firstNonCompatibleTopicConfiguration.Version?.Major}.{firstNonCompatibleTopicConfiguration.Version?.Minor}.*.*";
                yield return $"All data models, referenced in topic configuration, must to be listed in the data models list. E.g. topic '{example}' must be checked / updated.";
			}
		}

		if (null != _participantConfig.RemoteCommandChannelsList)
		{
			int index = 1;
			foreach (var remoteCommandChannel in _participantConfig.RemoteCommandChannelsList)
			{
				if (string.IsNullOrEmpty(remoteCommandChannel.ChannelName))
				{
					yield return $"Name of Remote Command Channel #{index++} cannot be empty.";
				}

				// Each channel that shares a name is reported once per occurrence, so two channels
				// both named 'A' produce two messages.
				var channelWithSameName = _participantConfig.RemoteCommandChannelsList.Where(rcc => rcc.ChannelName == remoteCommandChannel.ChannelName).ToList();
				if (channelWithSameName.Count > 1)
				{
					yield return $"RemoteCommand channel {remoteCommandChannel.ChannelName} is configured twice.";
				}

				if (string.IsNullOrEmpty(remoteCommandChannel.TopicName))
				{
					yield return $"TopicName of Remote Command Channel {remoteCommandChannel.ChannelName} cannot be empty.";
				}

				if (remoteCommandChannel.MultiCastGroup < 1)
				{
					yield return $"MultiCastGroup of Remote Command Channel {remoteCommandChannel.ChannelName} cannot be less than zero.";
				}

				// A missing TimeToLive is allowed; only a negative value is reported.
				if ((remoteCommandChannel.TimeToLive.HasValue) && (remoteCommandChannel.TimeToLive < 0))
				{
					yield return $"TimeToLive of Remote Command Channel {remoteCommandChannel.ChannelName} cannot be less than zero.";
				}

				if ((null == remoteCommandChannel.PayloadTypeFullNames) || (!remoteCommandChannel.PayloadTypeFullNames.Any()))
				{
					yield return $"PayloadTypes of Remote Command Channel {remoteCommandChannel.ChannelName} cannot be empty.";
				}
			}
		}
	}

	/// <summary>
	/// The handler's Save gets no argument. If Test finds any message, an ErrorResult is returned
	/// and the handler is not called.
	/// </summary>
	public IResult Save() =>
		this.IsValid()
			? _configurationHandler.Save()
			: new ErrorResult("Configuration is not valid.");

	public ParticipantConfig GetParticipantConfiguration() => _participantConfig;

	public void SetParticipantType(ParticipantType participantType)
	{
		// Rejects the enum's default value.
		Ensure.That(participantType, nameof(participantType)).IsNotDefault();

		_participantConfig.ParticipantType = participantType;
	}

	public void SetDomainId(int domainId)
	{
		if (domainId < MIN_DOMAIN_ID || domainId > MAX_DOMAIN_ID)
		{
			throw new ArgumentException($"Argument must be between {MIN_DOMAIN_ID} and {MAX_DOMAIN_ID}.", nameof(domainId));
		}

		_participantConfig.DomainId = domainId;
	}

	public void SetFailOverStratum(int failOverStratum)
	{
		const int MAX_FAILOVERSTRATUM = 3;
		const int MIN_FAILOVERSTRATUM = -1;

		// Stratum ranges from -1 to 3 inclusive; Test's messages treat -1 as stand-alone.
		if (failOverStratum is < MIN_FAILOVERSTRATUM or > MAX_FAILOVERSTRATUM)
		{
			throw new ArgumentException($"Argument must be between {MIN_FAILOVERSTRATUM} and {MAX_FAILOVERSTRATUM}.", nameof(failOverStratum));
		}
		_participantConfig.FailoverStratum = failOverStratum;
	}

	/// <summary>
	/// Not checked here; Test checks the group name against the participant type and stratum.
	/// </summary>
	public void SetFailOverGroupName(string failoverGroupName) => _participantConfig.FailoverGroupName = failoverGroupName;

	public void SetFailOverMode(FailoverFailbackMode failoverMode)
	{
		if (failoverMode == FailoverFailbackMode.Undefined)
		{
			throw new ArgumentException("Failover mode 'Undefined' is not allowed.");
		}

		 _participantConfig.FailoverMode = failoverMode;
	}

	public void AddPartition(IBusPartitionDefinition busPartitionDefinition)
	{
		// Partitions are stored as definition strings, so duplicates are found by comparing those
		// strings.
		string busPartitionDefinitionString = busPartitionDefinition.GetBusPartitionDefinitionString();

		// When the string list is missing, a new list is assigned through Partitions before the
		// duplicate check.
		if (_participantConfig.PartitionsList == null)
		{
			_participantConfig.Partitions = new List<IBusPartitionDefinition>();
		}

		if (_participantConfig.PartitionsList?.Any(p => p.Equals(busPartitionDefinitionString)) ?? false)
		{
			throw new ArgumentException("Bus partition is already set in partitions list.");
		}

		_participantConfig.PartitionsList?.Add(busPartitionDefinitionString);
	}

	public void DeletePartition(IBusPartitionDefinition busPartitionDefinition)
	{
		string busPartitionDefinitionString = busPartitionDefinition.GetBusPartitionDefinitionString();

		if (_participantConfig.PartitionsList == null)
		{
			_participantConfig.Partitions = new List<IBusPartitionDefinition>();
		}

		if (!(_participantConfig.PartitionsList?.Any(p => p.Equals(busPartitionDefinitionString)) ?? false))
		{
			throw new ArgumentException("Bus partition is not present in partitions list.");
		}

		// Removes by definition string, after the check above has confirmed the string is present.
		_participantConfig.PartitionsList.Remove(busPartitionDefinitionString);
	}

	public void AddTopicConfiguration(ITopicConfiguration topicConfiguration)
	{
		Ensure.That(topicConfiguration, nameof(topicConfiguration)).IsNotNull();

		Ensure.That(topicConfiguration.AssemblyString, "AssemblyString").IsNotNull();
		Ensure.That(topicConfiguration.TopicName, "TopicName").IsNotNull();
		Ensure.That(topicConfiguration.TransportTypeName, "TransportTypeName").IsNotNull();
		Ensure.That(topicConfiguration.QosProfile, "QosProfile")
		 .IsNotDefault();

		// Accepts -1 through 253 inclusive.
		if (topicConfiguration.MulticastGroup is < -1 or > 253)
		{
			throw new ArgumentException($"Multi cast group of topic is invalid. Must be between {-1} and {253}.",  nameof(TopicConfiguration.MulticastGroup));
		}

		if (_participantConfig.TopicConfigurationsList == null)
		{
			_participantConfig.TopicConfigurationsList = new List<TopicConfiguration>();
		}

		// Topic names must be unique across all topics, ignoring case, whatever their transport
		// type.
		if (_participantConfig.TopicConfigurationsList.Any(p =>
			  p.TopicName.Equals(topicConfiguration.TopicName, StringComparison.InvariantCultureIgnoreCase)))
		{
			throw new ArgumentException($"Topic name {topicConfiguration.TopicName} is already registered.");
		}

		// CheckTopicIsValid throws instead of returning false, so a rejected topic leaves the list
		// unchanged.
		if ( this.CheckTopicIsValid(_participantConfig.ParticipantType, _participantConfig.TopicConfigurationsList, topicConfiguration))
		{
			// The topic is stored as a new TopicConfiguration built from the given one, not as the
			// caller's object.
			_participantConfig.TopicConfigurationsList.Add(new TopicConfiguration(topicConfiguration));
		}
	}

	public void DeleteTopicConfiguration(ITopicConfiguration topicConfiguration)
	{
		Ensure.That(topicConfiguration, nameof(topicConfiguration))
		 .IsNotNull();
		Ensure.That(topicConfiguration.TopicName, "TopicName").IsNotNull();
		Ensure.That(topicConfiguration.TransportTypeName, "TransportTypeName").IsNotNull();

		// A topic matches only when both its name and its transport type are equal, ignoring case.
		// SingleOrDefault throws if more than one topic matches.
		var configurationToDelete = _participantConfig.TopicConfigurationsList?.SingleOrDefault(p => p.TopicName.Equals(topicConfiguration.TopicName, StringComparison.InvariantCultureIgnoreCase) &&
                                                                                                     p.TransportTypeName.Equals(topicConfiguration.TransportTypeName, StringComparison.InvariantCultureIgnoreCase));

		// A missing topic list also ends up here, because the null-conditional lookup returns
		// null.
		if (configurationToDelete == null)
		{
			throw new ArgumentException($"Topic {topicConfiguration.TopicName} does not exist in configuration and therefore it can not be deleted.");
		}

		// The last remaining topic cannot be removed, so a configuration that has topics always
		// keeps at least one.
		if (_participantConfig.TopicConfigurationsList.Count == 1)
		{
			throw new Exception("Can not delete the only topic from configuration.");
		}

		_participantConfig.TopicConfigurationsList.Remove(configurationToDelete);
	}

	public void AddDataModel(AssemblyName assemblyName)
	{
		Ensure.That(assemblyName, nameof(assemblyName)).IsNotNull();

		if (_participantConfig.DataModelAssembliesList == null)
		{
			_participantConfig.DataModelAssembliesList = new List<string>();
		}

		// Compares FullName strings exactly, so names differing only in case or version text are
		// stored as separate data models.
		if (_participantConfig.DataModelAssembliesList.Any(p => p.Equals(assemblyName.FullName)))
		{
			throw new ArgumentException($"Assembly {assemblyName.FullName} already registered.");
		}

		_participantConfig.DataModelAssembliesList.Add(assemblyName.FullName);
	}

	public void DeleteDataModel(AssemblyName assemblyName)
	{
		Ensure.That(assemblyName, nameof(assemblyName)).IsNotNull();

		// Uses the same exact FullName comparison as AddDataModel, so a model can only be removed
		// with the name it was added under.
		var dataModelToDelete = _participantConfig.DataModelAssembliesList?.SingleOrDefault(p => p.Equals(assemblyName.FullName));
		if (dataModelToDelete == null)
		{
			throw new ArgumentException($"Assembly {assemblyName.FullName} is not registered therefore it can not be deleted.");
		}

		_participantConfig.DataModelAssembliesList.Remove(dataModelToDelete);
	}
}
