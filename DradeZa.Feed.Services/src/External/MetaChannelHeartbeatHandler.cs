/*
 * Keeps the shared Peers registry in step with the meta channel. The constructor hooks the
 * configuration add and remove events, seeds the peers that already exist and then hooks
 * heartbeats. Every handler checks cancellation under the caller's shared lock and logs its
 * exceptions instead of throwing them back to the event source. A heartbeat from a compatible peer
 * updates that peer inside Peers.TriggerUpdate, which may publish an overall health state, and
 * then goes to the onReceivedHeartbeat callback.
 */
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Models.ExternalServices;
using DradeZa.Feed.Services.Extensions;
using DradeZa.Calvilia.Base.Logging.Interface;
using System;
using System.Linq;
using System.Threading;

namespace DradeZa.Feed.Services.External
{
    internal partial class MetaChannelHeartbeatHandler : IDisposable
    {
        #region Fields

        private readonly IInternalMetaChannelSubscriber _subscriber;
        private readonly Peers _peers;
        private readonly Peer _homeClient;
        private readonly ILoggingApplicationHandler _logger;
        /// <summary>
        /// This lock object comes from the caller, so these handlers are serialized with any other
        /// code that locks on the same object.
        /// </summary>
        private readonly object _syncRoot;
        private readonly CancellationToken _cancellationToken;
        private readonly HealthStateHandlerSettings _settings;
        /// <summary>
        /// Called for every heartbeat from a compatible peer, whether or not its state changed. The
        /// call runs while both _syncRoot and the Peers lock are held.
        /// </summary>
        private readonly Action<Peer> _onReceivedHeartbeat;

        #endregion

        #region Constructors

        public MetaChannelHeartbeatHandler(IInternalMetaChannelSubscriber subscriber, Peers peers, Peer homeClient, ILoggingApplicationHandler logger, object syncRoot, CancellationToken cancellationToken, HealthStateHandlerSettings settings, Action<Peer> onReceivedHeartbeat)
        {
            EnsureArg.IsNotNull(subscriber, nameof(subscriber));
            EnsureArg.IsNotNull(peers, nameof(peers));
            EnsureArg.IsNotNull(homeClient, nameof(homeClient));
            EnsureArg.IsNotNull(logger, nameof(logger));
            EnsureArg.IsNotNull(syncRoot, nameof(syncRoot));
            EnsureArg.IsNotNull(settings, nameof(settings));
            EnsureArg.IsNotNull(onReceivedHeartbeat, nameof(onReceivedHeartbeat));

            _subscriber = subscriber;
            _peers = peers;
            _homeClient = homeClient;
            _logger = logger;
            _syncRoot = syncRoot;
            _cancellationToken = cancellationToken;
            _settings = settings;
            _onReceivedHeartbeat = onReceivedHeartbeat;

            // The events are hooked before the existing configurations are seeded. A configuration
            // that arrives in between may be added twice, but AddPeer ignores an Id it already
            // holds, so the second add does nothing.
            _subscriber.PublisherConfigurationsAdded += ConfigurationAdded;
            _subscriber.SubscriberConfigurationAdded += ConfigurationAdded;
            _subscriber.PublisherConfigurationsRemoved += ConfigurationRemoved;
            _subscriber.SubscriberConfigurationRemoved += ConfigurationRemoved;

            _subscriber.PublisherConfigurations?.ForEach(AddConfiguration);
            _subscriber.SubscriberConfigurations?.ForEach(AddConfiguration);

            // Heartbeats are hooked last, after seeding. An early heartbeat from an existing
            // participant then finds its peer instead of being logged as unknown.
            _subscriber.ParticipantHeartbeatReceived += HeartbeatReceived;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Skipped once cancellation is requested. Failures are logged rather than thrown back to
        /// the subscriber that raised the event.
        /// </summary>
        private void ConfigurationAdded(object sender, MetaChannelConfigurationChangedEventArgs e)
        {
            try
            {
                lock (_syncRoot)
                {
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    AddConfiguration(e.ParticipantConfiguration);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Error while processing new configuration for participant {e.ParticipantConfiguration.Id}.");
            }
        }

        /// <summary>
        /// Registers another participant as a peer: compatible when it is on the other side of the
        /// feed from this one (publishers see subscribers and controllers, subscribers see
        /// publishers), otherwise incompatible. This participant's own configuration is skipped.
        /// </summary>
        private void AddConfiguration(IParticipantConfig configuration)
        {
            if (configuration.Id == _homeClient.Id)
            {
                return;
            }

            if (IsCompatible(_homeClient.Configuration.ParticipantType, configuration.ParticipantType))
            {
                _peers.AddCompatiblePeer(configuration);
            }
            else
            {
                _peers.AddIncompatiblePeer(configuration);
            }
        }

        /// <summary>
        /// Only a Publisher or Subscriber home client has compatible peers. For any other home
        /// type, such as PublisherSubscriber or Controller, every other participant is registered
        /// as incompatible.
        /// </summary>
        private static bool IsCompatible(ParticipantType home, ParticipantType other)
        {
            switch (home)
            {
                case ParticipantType.Publisher:
                    return other == ParticipantType.Subscriber || other == ParticipantType.Controller;
                case ParticipantType.Subscriber:
                    return other == ParticipantType.Publisher || other == ParticipantType.PublisherSubscriber;
                default:
                    return false;
            }
        }

        private void ConfigurationRemoved(object sender, MetaChannelConfigurationChangedEventArgs e)
        {
            try
            {
                // Only the cancellation check runs under _syncRoot. The removal below relies on
                // the Peers lock alone.
                lock (_syncRoot)
                {
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                }

                switch (_peers.GetPeerCompatibility(e.ParticipantConfiguration.Id))
                {
                    case PeerType.UNKNOWN: return;
                    case PeerType.INCOMPATIBLE:
                        // An incompatible peer is dropped quietly, and no health state is
                        // published for it.
                        _peers.TryRemovePeer(e.ParticipantConfiguration.Id, out var unused);
                        break;
                    case PeerType.COMPATIBLE:
                        // TryRemovePeer moves the peer from the compatible list to the gracefully
                        // disconnected queue. The removed peer is no longer among the compatible
                        // peers whose flags TriggerUpdate checks, so peers.IsChanged has to be set
                        // to force a publication. If TryDisconnected reports no change, nothing is
                        // published now, and the queued peer waits for the next publication.
                        _peers.TriggerUpdate(peers =>
                        {
                            if (peers.TryRemovePeer(e.ParticipantConfiguration.Id, out var peer))
                            {
                                if (peer.TryDisconnected(true))
                                {
                                    peers.IsChanged = true;
                                }
                            }
                        });
                        break;
                    // Reached only for UNDEFINED. The exception is caught and logged below.
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Error while processing removed configuration for participant {e.ParticipantConfiguration.Id}.");
            }
        }

        /// <summary>
        /// _syncRoot is held for the whole of the processing, including TriggerUpdate and the
        /// callback.
        /// </summary>
        private void HeartbeatReceived(object sender, ParticipantHeartbeat e)
        {
            try
            {
                lock (_syncRoot)
                {
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    switch (_peers.GetPeerCompatibility(e.Id))
                    {
                        case PeerType.INCOMPATIBLE: return;
                        // A heartbeat never creates a peer. Only configuration events register
                        // peers.
                        case PeerType.UNKNOWN:
                            _logger.Warn($"Received heartbeat from unknown peer ({e.Id}).");
                            return;
                        case PeerType.COMPATIBLE:
                            _peers.TriggerUpdate(peers =>
                            {
                                // The boolean result is ignored. This call only fetches the peer
                                // instance while the Peers lock is held.
                                peers.IsCompatiblePeer(e.Id, out var peer);

                                // Update returns true when the peer's health state changed. The
                                // flag then makes TriggerUpdate publish a new overall state.
                                if (peer.Update(e))
                                {
                                    peer.IsChanged = true;
                                }

                                _onReceivedHeartbeat(peer);
                            });

                            break;
                        default: throw new ArgumentOutOfRangeException();
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Error while processing heartbeat from participant {e.Id}.");
            }
        }

        /// <summary>
        /// Unhooks all five handlers. Neither the subscriber nor the Peers registry is disposed
        /// here.
        /// </summary>
        public void Dispose()
        {
            _subscriber.ParticipantHeartbeatReceived -= HeartbeatReceived;

            _subscriber.PublisherConfigurationsAdded -= ConfigurationAdded;
            _subscriber.SubscriberConfigurationAdded -= ConfigurationAdded;
            _subscriber.PublisherConfigurationsRemoved -= ConfigurationRemoved;
            _subscriber.SubscriberConfigurationRemoved -= ConfigurationRemoved;
        }

        #endregion
    }
}
