using System;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Exceptions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin;
using DradeZa.Feed.Publisher.Api.ExternalServices;
using DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;

namespace DradeZa.Feed.Publisher.Api
{
    public partial class Publisher
    {
        /// <summary>
        /// Takes the participant configuration and brings the feed up: data models, network
        /// settings, the bus, the transport channels, heartbeat, monitoring, remote administration
        /// and the attached modules. One publisher manager slot is kept per topic group of the
        /// configuration (the default group is the empty name); the managers themselves are
        /// created on first use. Connecting is left to the connection handler of a manager.
        /// </summary>
        public void InitFeed(IParticipantConfig participantConfiguration)
        {
            Ensure.That(participantConfiguration, nameof(participantConfiguration)).IsNotNull();
            Ensure.That(participantConfiguration.Configuration, "participantConfiguration.Configuration").IsNotNull();

            lock (_lock)
            {
                if (Initialized)
                {
                    throw new FeedAlreadyInitializedException(ParticipantId);
                }

                ParticipantConfig = participantConfiguration;
                ParticipantId = string.IsNullOrEmpty(participantConfiguration.Id)
                    ? Guid.NewGuid().ToString()
                    : participantConfiguration.Id;
                _participantName = participantConfiguration.Configuration.ParticipantName;
                _participantType = participantConfiguration.ParticipantType;

                var services = GetInstance<IInternalServiceFactory>();
                // The bus registers the data models when it initializes; the manager loads them
                // through the registered load contexts.
                services.AssemblyServiceContractManager.Initialize(GetInstance<IList<ITsfAssemblyLoadContext>>());
                if (participantConfiguration.NetworkSettings != null)
                {
                    services.DdsNetworkSettings.Initialize(participantConfiguration.NetworkSettings);
                }

                services.InternalDataMessageBusHandler.InitializeBus(participantConfiguration);
                // The connection handler follows the bus it wraps; Connect needs it initialized.
                GetInstance<IInternalConnectionHandler>().Initialize();
                // The time injectors listen on the time-code multicast group; the transport
                // channels ask the factory for them.
                GetInstance<IInjectorServiceFactory>().Initialize(participantConfiguration.TimeCodeMultiCastGroup ?? -1);
                services.TransportChannelManager.Initialize(participantConfiguration);
                // The remote command channels of the configuration get their publishers on the bus.
                ((RemoteCommandPublishHandler)GetInstance<IRemoteCommandPublishHandler>()).Initialize(
                    services.InternalDataMessageBusHandler,
                    participantConfiguration.Configuration.RemoteCommandChannels.ToArray(),
                    _participantType);
                // The channels have registered the maps of their time injections; the mapper is
                // built from them.
                GetInstance<IMapperService>().Resolve();
                services.MonitoringEndpointManager?.Initialize(participantConfiguration);
                GetInstance<IHeartbeatPublisher>()?.Initialize(participantConfiguration);
                GetInstance<IParticipantRemoteAdminManager>()?.Initialize(ParticipantId, _participantName, participantConfiguration.RemoteAdminSettings);

                foreach (var topicGroupName in GetTopicGroupNames(participantConfiguration))
                {
                    _publisherManagers.TryAdd(topicGroupName, null);
                }

                InitializeModules(participantConfiguration);
                Initialized = true;
                _loggingApplicationHandler?.Info($"Feed of participant {_participantName} ({ParticipantId}) initialized.");
            }
        }

        private static IEnumerable<string> GetTopicGroupNames(IParticipantConfig participantConfiguration)
        {
            var topicGroupNames = participantConfiguration.Configuration.TopicConfigurations
                .Where(p => p.Enabled)
                .Select(p => p.TopicGroupName ?? string.Empty);

            return new[] { string.Empty }.Concat(topicGroupNames).Distinct();
        }
    }
}
