/*
 * Receives Heartbeat publications through a participant wrapper and applies them to the shared
 * Peers state. The constructor registers HeartbeatReceived, and Dispose unregisters it, so the
 * subscription lasts as long as the instance. Each heartbeat is handled while holding the lock
 * object passed in by the caller, so other code that locks the same object is serialised with
 * heartbeat handling. Once cancellation is requested, incoming heartbeats are ignored, and any
 * error while handling one is logged rather than rethrown.
 */
using System;
using System.Threading;
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models.ExternalServices;
using DradeZa.Calvilia.Base.Logging.Interface;


namespace DradeZa.Feed.Services.External
{
    internal class FeedHeartbeatHandler : IDisposable
    {
        private readonly IInternalParticipantWrapper<Heartbeat> _subscriberManager;
        private readonly Peers _peers;
        private readonly ILoggingApplicationHandler _logger;
        private readonly object _syncRoot;
        private readonly HealthStateHandlerSettings _settings;
        private readonly CancellationToken _cancellationToken;

        public FeedHeartbeatHandler(IInternalParticipantWrapper<Heartbeat> subscriberManager, Peers peers,
            ILoggingApplicationHandler logger, object syncRoot, CancellationToken cancellationToken, HealthStateHandlerSettings settings)
        {
            EnsureArg.IsNotNull(subscriberManager);
            EnsureArg.IsNotNull(peers);
            EnsureArg.IsNotNull(logger);
            EnsureArg.IsNotNull(syncRoot);
            EnsureArg.IsNotNull(settings);
            
            _subscriberManager = subscriberManager;
            _peers = peers;
            _logger = logger;
            _syncRoot = syncRoot;
            _cancellationToken = cancellationToken;
            _settings = settings;

            // Registered after every field is assigned, because the callback reads all of them as
            // soon as a heartbeat arrives.
            _subscriberManager.SubscribePublishCallBack(HeartbeatReceived, false);
        }

        private void HeartbeatReceived(Heartbeat heartbeat)
        {
            try
            {
                lock (_syncRoot)
                {
                    // Checked inside the lock, so a heartbeat that was waiting for the lock when
                    // cancellation was requested is dropped.
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    // The sender's compatibility decides the action: incompatible peers are
                    // ignored silently, unknown peers only produce a warning, and compatible peers
                    // have their stored state updated.
                    switch (_peers.GetPeerCompatibility(heartbeat.ParticipantId))
                    {
                        case PeerType.INCOMPATIBLE:
                            break;
                        case PeerType.UNKNOWN:
                            _logger.Warn($"Received heartbeat from unknown peer ({heartbeat.ParticipantId}).");
                            break;
                        case PeerType.COMPATIBLE:
                            // Inside the update, the peer is looked up again by participant id. It
                            // is updated from the heartbeat, and its cluster name and id are
                            // recorded as that cluster's source.
                            _peers.TriggerUpdate(
                                peers =>
                                {
                                    Peer? peer;
                                    // ReSharper disable once AccessToModifiedClosure
                                    peers.IsCompatiblePeer(heartbeat.ParticipantId, out peer);
                                    peer.Update(heartbeat);
                                    peers.SetClusterSource(peer.ClusterName, peer.Id);
                                }
                            );
                            break;
                        default:
                            // A PeerType value not listed above throws here, and the catch below
                            // logs it like any other processing error.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is swallowed after logging, so one bad heartbeat does not escape
                // into the subscription callback's caller.
                _logger.Error(exception, $"Error processing heartbeat from participant {heartbeat.ParticipantId}.");
            }
        }

        /// <summary>
        /// Unregisters the same method group that the constructor registered.
        /// </summary>
        public void Dispose() => _subscriberManager.UnsubscribePublishCallBack(HeartbeatReceived);
    }
}
