/*
 * Keeps a registry of peers keyed by Id and a separate list of the compatible ones, all guarded by
 * one lock. State changes go through TriggerUpdate, which runs a delegate under that lock. If
 * anything was flagged as changed, it builds an aggregated HealthStateEventArgs, clears the flags
 * and pushes the result into a Subject. The Subject delivers on event-loop threads to the
 * HealthStateChanged event and to Subscribe observers. A removed compatible peer is queued and
 * reported once as DISCONNECTED in the next published state.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces.HealthState;
using DradeZa.Feed.Services.Internal.HealthState;
using DradeZa.Calvilia.Base.Logging.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace DradeZa.Feed.Services.External
{
    internal class Peers : IObservable<HealthStateEventArgs>, IDisposable
    {
        #region Fields

        private readonly ILoggingApplicationHandler _logger;
        /// <summary>
        /// The lock guards all three collections. C# locks are reentrant, so a TriggerUpdate
        /// delegate can call TryRemovePeer or IsCompatiblePeer, and SetClusterSource can call
        /// IsCompatiblePeer, without deadlocking.
        /// </summary>
        private readonly object _lock = new object();
        private readonly Dictionary<string, Peer> _peers = new Dictionary<string, Peer>();
        /// <summary>
        /// Holds the compatible subset of _peers in the order they were added. Summaries and
        /// timeout checks iterate over this list.
        /// </summary>
        private readonly List<Peer> _compatiblePeers = new List<Peer>();
        /// <summary>
        /// Filled by TryRemovePeer and emptied each time a summary is built.
        /// </summary>
        private readonly List<Peer> _gracefullyDisconnectedPeers = new List<Peer>();
        private readonly Subject<HealthStateEventArgs> _healthStateSubject = new Subject<HealthStateEventArgs>();

        #endregion

        #region Constructors

        public Peers(ILoggingApplicationHandler logger)
        {
            EnsureArg.IsNotNull(logger, nameof(logger));

            _logger = logger;

            // The dedicated event-loop thread raises HealthStateChanged in order and away from the
            // publishing thread. Handler exceptions are logged so they do not terminate this
            // subscription.
            _healthStateSubject.ObserveOn(new EventLoopScheduler())
                .Subscribe(e =>
                {
                    try
                    {
                        HealthStateChanged?.Invoke(this, e);
                    }
                    catch (Exception exception)
                    {
                        _logger.Error(exception);
                    }
                });
        }

        #endregion

        #region Events

        public event EventHandler<HealthStateEventArgs> HealthStateChanged;

        #endregion

        #region Properties

        /// <summary>
        /// A collection-level change flag for changes that are not visible on any listed compatible
        /// peer, such as a removal. It is reset after each publication.
        /// </summary>
        public bool IsChanged { get; set; }

        #endregion

        #region Methods

        public void AddCompatiblePeer(IParticipantConfig configuration)
        {
            AddPeer(configuration, PeerType.COMPATIBLE);
        }

        public void AddIncompatiblePeer(IParticipantConfig configuration)
        {
            AddPeer(configuration, PeerType.INCOMPATIBLE);
        }

        private void AddPeer(IParticipantConfig configuration, PeerType peerType)
        {
            EnsureArg.IsNotNull(configuration, nameof(configuration));

            lock (_lock)
            {
                // A duplicate Id is ignored, so the first classification of a participant wins.
                if (_peers.TryGetValue(configuration.Id, out var unused))
                {
                    return;
                }

                var peer = new Peer(configuration, peerType);
                _peers.Add(configuration.Id, peer);

                if (peerType == PeerType.COMPATIBLE)
                {
                    _compatiblePeers.Add(peer);
                }
            }
        }

        public bool TryRemovePeer(string id, out Peer peer)
        {
            lock (_lock)
            {
                if (!_peers.TryGetValue(id, out peer))
                {
                    peer = null;
                    return false;
                }

                if (peer.PeerType == PeerType.COMPATIBLE)
                {
                    _compatiblePeers.Remove(peer);
                    _gracefullyDisconnectedPeers.Add(peer);
                }

                _peers.Remove(peer.Id);
                return true;
            }
        }

        public bool IsCompatiblePeer(string id, out Peer peer)
        {
            lock (_lock)
            {
                if (!_peers.TryGetValue(id, out peer))
                {
                    peer = null;
                    return false;
                }

                return peer.PeerType == PeerType.COMPATIBLE;
            }
        }

        public void SetClusterSource(string clusterName, string id)
        {
            // A null cluster name is treated like an empty one. For a named cluster, only the peer
            // with the matching id becomes source, and every other compatible peer in that cluster
            // is cleared. For example, with x and y in cluster A and id y, x is set to false and y
            // to true, and an id outside the cluster clears both. With no cluster name, only the
            // named peer is set, and no other peer is cleared.
            clusterName = clusterName ?? string.Empty;

            lock (_lock)
            {
                if (string.IsNullOrEmpty(clusterName))
                {
                    if (!IsCompatiblePeer(id, out var peer))
                    {
                        return;
                    }

                    if (peer.IsCurrentSourceChanged(true))
                    {
                        peer.IsChanged = true;
                    }
                }
                else
                {
                    foreach (var peer in _compatiblePeers.Where(p => p.ClusterName == clusterName))
                    {
                        if (peer.IsCurrentSourceChanged(peer.Id == id))
                        {
                            peer.IsChanged = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null TimeOut counts as DateTime.MinValue, so that peer always counts as timed out.
        /// Timed-out peers are marked as unexpected (crashed) disconnects. Nothing is published
        /// here, so the change appears only at the next TriggerUpdate.
        /// </summary>
        public void DisconnectTimedOutPeers()
        {
            var now = DateTime.Now;

            lock (_lock)
            {
                foreach (var peer in _compatiblePeers)
                {
                    if ((peer.TimeOut ?? DateTime.MinValue) < now)
                    {
                        if (peer.TryDisconnected(false))
                        {
                            peer.IsChanged = true;
                        }
                    }
                }
            }
        }

        public void TriggerUpdate(Action<Peers> transactionDel)
        {
            lock (_lock)
            {
                try
                {
                    transactionDel(this);

                    // Nothing is published unless the collection flag or some compatible peer's
                    // flag is set.
                    if (!IsChanged && _compatiblePeers.All(p => !p.IsChanged))
                    {
                        return;
                    }

                    // The state is built before the flags are cleared, because each
                    // PeerHealthState reads the peer's IsChanged.
                    var healthState = CreateOverallHealthState();
                    IsChanged = false;
                    _compatiblePeers.ForEach(p => p.IsChanged = false);
                    _healthStateSubject.OnNext(healthState);
                }
                catch (Exception exception)
                {
                    // When the delegate or the summary build throws, the flags are not cleared, so
                    // the next TriggerUpdate tries to publish again.
                    _logger.Error(exception);
                }
            }
        }

        private HealthStateEventArgs CreateOverallHealthState()
        {
            var healthStateArgs = new HealthStateEventArgs();
            var clusterStates = new Dictionary<string, IList<PeerHealthState>>();

            foreach (var peer in _compatiblePeers)
            {
                var peerState = new PeerHealthState(peer.Id, peer.Configuration.Configuration.ParticipantName, peer.Configuration.Configuration.FailoverGroupName ?? string.Empty, peer.IsChanged);

                if (peer.IsCurrentSource)
                {
                    peerState.SetClusterSource();
                }

                peerState.SetState(peer.GetHealthiness());

                // Peers are grouped by ClusterName. The group with the empty name is flattened
                // below.
                if (!clusterStates.ContainsKey(peer.ClusterName))
                {
                    clusterStates.Add(peer.ClusterName, new List<PeerHealthState>());
                }

                clusterStates[peer.ClusterName].Add(peerState);
            }

            // Each named cluster becomes one ClusterHealthState. Peers with an empty cluster name
            // are listed one by one. For example, peers a and b in cluster A plus a lone peer c
            // give two items: cluster A and peer c.
            healthStateArgs.CurrentItems = clusterStates.Where(x => x.Key != string.Empty).Select(x => new ClusterHealthState(x.Key, x.Value.ToArray())).Concat<IHealthState>(clusterStates.Where(x => x.Key == string.Empty).SelectMany(x => x.Value.OfType<IHealthState>()));
            healthStateArgs.ChangedPeers = _gracefullyDisconnectedPeers.Select(x =>
            {
                var state = new PeerHealthState(x.Id, x.Configuration.Configuration.ParticipantName, x.Configuration.Configuration.FailoverGroupName ?? string.Empty, true);
                state.SetState(Healthiness.DISCONNECTED);
                // ToList materializes the lazy Select before the queue is cleared. Without it,
                // ChangedPeers would later enumerate an empty list.
                return state;
            }).Concat(healthStateArgs.CurrentItems.Where(x => x.IsUpdated)).ToList();

            _gracefullyDisconnectedPeers.Clear();

            return healthStateArgs;
        }

        public PeerType GetPeerCompatibility(string id)
        {
            EnsureArg.IsNotNull(id, nameof(id));

            lock (_lock)
            {
                // An Id that was never registered, or has been removed, yields UNKNOWN. A null id
                // is rejected.
                return _peers.TryGetValue(id, out var peer) ? peer.PeerType : PeerType.UNKNOWN;
            }
        }

        public IDisposable Subscribe(IObserver<HealthStateEventArgs> observer)
        {
            // Every subscriber gets its own EventLoopScheduler thread.
            return _healthStateSubject.ObserveOn(new EventLoopScheduler()).Subscribe(observer);
        }

        /// <summary>
        /// After Dispose, lookups return UNKNOWN and summaries hold no peers.
        /// </summary>
        public void Dispose()
        {
            lock (_lock)
            {
                _compatiblePeers.Clear();
                _peers.Clear();
            }
        }

        #endregion
    }
}
