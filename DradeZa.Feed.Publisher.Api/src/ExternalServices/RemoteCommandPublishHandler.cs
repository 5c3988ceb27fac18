/*
 * Keeps a registry of publish channels keyed by channel name, and lets callers look channels up or
 * replay a stored command package on the channel the package names. Initialize fills the registry:
 * for each configuration it creates a bus publisher and wraps it in a RemoteCommandPublishChannel.
 * All of these channels share one injector service, fetched for the RemoteCommand type and the
 * participant type. Until Initialize runs, lookups fail and Replay returns an error.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Infrastructure;
using DradeZa.Feed.Infrastructure.Exceptions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Models;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
    internal class RemoteCommandPublishHandler : IRemoteCommandPublishHandler, IInitializable, IRemoteCommandPublishPlayer
    {
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly IInjectorServiceFactory _injectorServiceFactory;
        /// <summary>
        /// A ConcurrentDictionary lets lookups on other threads run while Initialize is adding
        /// channels.
        /// </summary>
        private readonly ConcurrentDictionary<string, RemoteCommandPublishChannel> _channels = new ConcurrentDictionary<string, RemoteCommandPublishChannel>();

        /// <summary>
        /// injectorServiceFactory is not checked here, but Initialize calls it unconditionally.
        /// </summary>
        public RemoteCommandPublishHandler(ILoggingApplicationHandler loggingApplicationHandler, IInjectorServiceFactory injectorServiceFactory)
        {
            Ensure.That(loggingApplicationHandler, "loggingApplicationHandler").IsNotNull();

            _loggingApplicationHandler = loggingApplicationHandler;
            _injectorServiceFactory = injectorServiceFactory;
        }

        /// <summary>
        /// Throws RemoteCommandChannelNotFoundException instead of returning null when the name is
        /// not registered.
        /// </summary>
        public IRemoteCommandPublishChannel GetCommandChannel(string channelName)
        {
            IRemoteCommandPublishChannel channel;
            if (TryGetCommandChannel(channelName, out channel))
                return channel;
            throw new RemoteCommandChannelNotFoundException(channelName);
        }

        public bool TryGetCommandChannel(string channelName, out IRemoteCommandPublishChannel channel)
        {
            RemoteCommandPublishChannel p;
            // ConcurrentDictionary.TryGetValue throws ArgumentNullException for a null key, so a
            // null channelName throws rather than returning false.
            if (_channels.TryGetValue(channelName, out p))
            {
                channel = p;
                return true;
            }

            channel = null;
            return false;
        }

        public IEnumerable<IRemoteCommandPublishChannel> GetCommandChannels()
        {
            // ConcurrentDictionary.Values returns a snapshot taken at call time, so channels added
            // afterwards are not included.
            return _channels.Values;
        }

        /// <summary>
        /// An unknown channel name yields an ErrorResult that names the channel. Exceptions, such
        /// as a null package, are logged and returned as errors instead of being thrown.
        /// </summary>
        public IResult Replay(RemoteCommandPackage remoteCommandPackage)
        {
            try
            {
                RemoteCommandPublishChannel channelWrapper;
                if (_channels.TryGetValue(remoteCommandPackage.ChannelName, out channelWrapper))
                {
                    return channelWrapper.Replay(remoteCommandPackage);
                }

                return new ErrorResult("The channel " + remoteCommandPackage.ChannelName + " could not be found.");
            }
            catch (Exception ex)
            {
                _loggingApplicationHandler.Error(ex);
                return new ErrorResult(ex.Message);
            }
        }

        public void Initialize(IAbstractBusHandler busHandler, IRemoteCommandChannelConfiguration[] channelConfigurations, ParticipantType participantType)
        {
            Ensure.That(busHandler, "busHandler").IsNotNull();

            // Fetched once per Initialize call and shared by every channel created in that call.
            var injectorService = _injectorServiceFactory.GetInjectorService(typeof(RemoteCommand), participantType);

            if (channelConfigurations != null && channelConfigurations.Any())
            {
                foreach (var configuration in channelConfigurations)
                {
                    // A missing TimeToLive falls back to a lifespan of 3000 ms.
                    var remoteCommandPublisherConfig = new RemoteCommandPublisherConfig
                    {
                        MulticastGroup = configuration.MultiCastGroup,
                        TopicName = configuration.TopicName,
                        LifespanMilliseconds = configuration.TimeToLive ?? 3000
                    };

                    var publisher = busHandler.CreateRemoteCommandPublisher<RemoteCommand>(remoteCommandPublisherConfig);
                    var channel = new RemoteCommandPublishChannel(_loggingApplicationHandler, publisher, configuration, injectorService);

                    // TryAdd keeps the first channel registered under a name. A duplicate
                    // ChannelName, whether in this array or in a later Initialize call, is dropped
                    // silently after its publisher has already been created.
                    _channels.TryAdd(configuration.ChannelName, channel);
                }

                // Set only when at least one configuration was supplied; a null or empty array
                // leaves Initialized as it was.
                Initialized = true;
            }
        }

        /// <summary>
        /// The setter is public, so the flag can also be changed from outside Initialize.
        /// </summary>
        public bool Initialized { get; set; }
    }
}
