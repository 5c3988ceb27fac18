/*
 * Tracks the health of peer participants that this participant can pair with, and pushes snapshots
 * of their state to observers. Meta-channel configuration events fill two maps keyed by
 * participant id: compatible peers get a health item each, and other peers are recorded as
 * incompatible. Feed and meta-channel heartbeats become updates that are applied to the matching
 * item under a lock on that item. A timer marks items whose timeout has passed as disconnected,
 * and every change is published through a late-joiner observable whose callback hands the known
 * items to each new observer. Initialize must run before the first HealthStateObserver read, which
 * starts the heartbeat subscriptions and the timer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading;
using EnsureThat;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Feed.Services.Internal.Observable;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using Timer = System.Timers.Timer;
using DradeZa.Feed.Infrastructure.Interfaces.HealthState;
using DradeZa.Feed.Services.Internal.HealthState;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.Services.External
{
    internal partial class HealthStateHandler : IHealthStateHandler, IInitializable, IDisposable
    {
        /// <summary>
        /// Stays null when Initialize finds no Heartbeat entry among the transport channels, or
        /// when that entry is not this wrapper type.
        /// </summary>
        private IInternalParticipantWrapper<Heartbeat> _subscriberManager;
        private IParticipantConfig _participantConfig;
        private IConnectionHandler _connectionHandler;
        /// <summary>
        /// Carries every published snapshot; its late-join callback is LateJoin.
        /// </summary>
        private readonly LateJoinerObservable<IParticipantHealthState> _subject;
        /// <summary>
        /// Each item is locked on its own while it is updated or turned into a snapshot.
        /// </summary>
        private readonly ConcurrentDictionary<string, HealthStateItem> _knownCompatibleEndpoints = new ConcurrentDictionary<string, HealthStateItem>();
        /// <summary>
        /// Only membership is read: it stops ProcessHeartbeat from logging heartbeats of peers
        /// already known to be incompatible.
        /// </summary>
        private readonly ConcurrentDictionary<string, IParticipantConfig> _knownIncompatibleEndpoints = new ConcurrentDictionary<string, IParticipantConfig>();
        /// <summary>
        /// Makes the HealthStateObserver getter subscribe only once, and tells Dispose whether the
        /// heartbeat handlers need detaching.
        /// </summary>
        private bool _activeSubscription;
        private readonly IInternalServiceFactory _internalServiceFactory;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        /// <summary>
        /// Created in Initialize with a 100 ms interval but not started there.
        /// </summary>
        private Timer _ticker;

        public HealthStateHandler(IInternalServiceFactory internalServiceFactory, ILoggingApplicationHandler loggingApplicationHandler)
        {
            Ensure.That(internalServiceFactory, nameof(internalServiceFactory)).IsNotNull();
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();

            _internalServiceFactory = internalServiceFactory;
            _loggingApplicationHandler = loggingApplicationHandler;
            _subject = new LateJoinerObservable<IParticipantHealthState>(_loggingApplicationHandler, (lateJoinObserver) => LateJoin(lateJoinObserver));
        }

        private void LateJoin(IObserver<IParticipantHealthState> lateJoinObserver)
        {
            // A joining observer gets the live items as they are, not the cloned snapshots that
            // GetHealthState builds, and their locks are not taken.
            _knownCompatibleEndpoints.Values.ForEach(lateJoinObserver.OnNext);
        }

        public IResult Initialize(IParticipantConfig participantConfig, IConnectionHandler connectionHandler)
        {
            Ensure.That(participantConfig, nameof(participantConfig)).IsNotNull();
            Ensure.That(connectionHandler, nameof(connectionHandler)).IsNotNull();

            _participantConfig = participantConfig;
            _connectionHandler = connectionHandler;

            // Single() throws unless the Heartbeat entry holds exactly one channel.
            var channels = _internalServiceFactory.TransportChannelManager.GetTransportChannels(String.Empty);

            if (channels.ContainsKey(typeof(Heartbeat)))
            {
                _subscriberManager = channels[typeof(Heartbeat)].Single() as IInternalParticipantWrapper<Heartbeat>;
            }

            // Resetting the flag means the next HealthStateObserver read subscribes again.
            _activeSubscription = false;

            // Both events go to one handler, which acts on the reported status alone.
            _connectionHandler.ConnectionChanged += ConnectionHandlerOnConnectionChanged;
            _connectionHandler.OnDisconnect += ConnectionHandlerOnConnectionChanged;
            _internalServiceFactory.MetaChannelSubscriber.PublisherConfigurationsAdded += MetaChannelConfigurationsAdded;
            _internalServiceFactory.MetaChannelSubscriber.SubscriberConfigurationAdded += MetaChannelConfigurationsAdded;
            _internalServiceFactory.MetaChannelSubscriber.PublisherConfigurationsRemoved += MetaChannelConfigurationsRemoved;
            _internalServiceFactory.MetaChannelSubscriber.SubscriberConfigurationRemoved += MetaChannelConfigurationsRemoved;

            // The timer starts later, either on a Connected status or on the first
            // HealthStateObserver read.
            _ticker = new(100);
            _ticker.Elapsed += TickerOnElapsed;
            Initialized = true;
            return new SuccessResult();
        }

        private void ConnectionHandlerOnConnectionChanged(object sender, ConnectionStatusChangedEventArgs e)
        {
            // Statuses other than Disconnected and Connected leave the timer as it is.
            switch (e.ConnectionStatus)
            {
                case ConnectionStatus.Disconnected:
                    _ticker.Stop();
                    break;
                case ConnectionStatus.Connected:
                    // Starting here does not wait for any observer to have subscribed.
                    _ticker?.Start();
                    break;
            }
        }

        /// <summary>
        /// Runs every 100 ms. Each item whose TimeOut is earlier than checkTime gets
        /// Disconnected(false) and emits one snapshot; items with no TimeOut are skipped.
        /// </summary>
        private void TickerOnElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            DateTime checkTime = DateTime.Now;

            foreach (var x in _knownCompatibleEndpoints.Where(x => x.Value.TimeOut.HasValue && x.Value.TimeOut.Value < checkTime))
            {
                IParticipantHealthState changed;
                lock (x.Value)
                {
                    x.Value.Disconnected(false);
                    changed = GetHealthState(x.Value);
                }
                // Emitted after the lock is released, so observers never run while the item is
                // locked.
                _subject.OnNext(changed);
            }
        }

        /// <summary>
        /// Applies one heartbeat to the item for its participant and publishes the snapshots that
        /// result. For example, take cluster A, where P1 is the current source. A feed heartbeat
        /// from P2 makes P2 the source. P1 then drops the role, and a snapshot of P1 is emitted,
        /// followed by one of P2; both are built after P1 changed.
        /// </summary>
        private void ProcessHeartbeat(HealthStateUpdate healthStateUpdate)
        {
            // A heartbeat from an unknown id changes no state and is only logged.
            if (_knownCompatibleEndpoints.TryGetValue(healthStateUpdate.ParticipantId, out var state))
            {
                var changedStates = new List<IParticipantHealthState>();
                bool changed;
                bool sourceChanged = false;
                lock (state)
                {
                    changed = state.Update(healthStateUpdate);
                    // Only feed heartbeats can claim the source role; meta-channel heartbeats just
                    // update the item.
                    if (healthStateUpdate.Kind == HealthStateUpdateKind.FEED)
                    {
                        sourceChanged = state.CurrentSourceChange(true);
                    }
                }

                // When this participant becomes the source, every other member with the
                // same non-empty ClusterName is asked to drop the role. Those locks are
                // taken after this item's lock is released.
                if (sourceChanged && !string.IsNullOrEmpty(state.ClusterName))
                {
                    foreach (var other in _knownCompatibleEndpoints.Values.Where(x => x.ParticipantId != state.ParticipantId && x.ClusterName == state.ClusterName))
                    {
                        lock (other)
                        {
                            if (other.CurrentSourceChange(false))
                            {
                                changedStates.Add(GetHealthState(other));
                            }
                        }
                    }
                }

                // The participant's own snapshot is built after the other members have changed, so
                // its cloned endpoint list shows their new source flags.
                if (changed || sourceChanged)
                {
                    lock (state)
                    {
                        changedStates.Add(GetHealthState(state));
                    }
                }

                // Published only after every lock has been released.
                foreach (var healthState in changedStates)
                {
                    _subject.OnNext(healthState);
                }
            }
            else
            {
                // The message is logged for every such heartbeat, not just the first one.
                if (!_knownIncompatibleEndpoints.TryGetValue(healthStateUpdate.ParticipantId, out _))
                {
                    _loggingApplicationHandler.Info($"Me as {_participantConfig.ParticipantType} with ID: {_participantConfig.Id} received {healthStateUpdate.Kind} heartbeat from {healthStateUpdate.ParticipantId} where we don´t received a meta channel.");
                }
            }
        }

        /// <summary>
        /// Builds an immutable-looking snapshot. It clones every compatible item, without taking
        /// their locks, attaches to each clone the array of all clones, and wraps the list in a
        /// ParticipantHealthState that carries the given participant's fields.
        /// </summary>
        private IParticipantHealthState GetHealthState(IParticipantHealthState changed)
        {
            var endpoints = _knownCompatibleEndpoints.Select(x => x.Value.Clone()).ToList();
            // Only clones that implement IParticipantHealthState go into the shared array.
            var healthStatesAll = endpoints.OfType<IParticipantHealthState>().ToArray();
            foreach (var x in endpoints)
            {
                x.HealthStatesAll = healthStatesAll;
                // Each later clone gets a fresh copy of the array, which holds the same clone
                // references.
                healthStatesAll = healthStatesAll.ToArray();
            }

            // When called for a removed item, the endpoint list no longer contains that item,
            // because the removal from the map happens first.
            var healthStateDistributed = new ParticipantHealthState(endpoints)
            {
                ClusterName = changed.ClusterName,
                CurrentSource = changed.CurrentSource,
                HealthStateKind = changed.HealthStateKind,
                ParticipantId = changed.ParticipantId,
                ParticipantName = changed.ParticipantName,
                ProvidedTopics = changed.ProvidedTopics,
                Timestamp = changed.Timestamp
            };
            return healthStateDistributed;
        }

        private void ParticipantHeartBeatReceived(ParticipantHeartbeat participantHeartbeat)
        {
            // Meta-channel heartbeats use a fixed cycle duration of 1000, whatever the peer sends.
            // Reception is stamped with local time.
            var healthStateUpdate = new HealthStateUpdate
            {
                Reception = DateTime.Now,
                ParticipantId = participantHeartbeat.Id,
                Kind = HealthStateUpdateKind.META_CHANNEL,
                TimeStamp = participantHeartbeat.LastSend,
                CycleDuration = 1000
            };

            ProcessHeartbeat(healthStateUpdate);
        }

        private void FeedHeartbeatReceived(Heartbeat heartbeat)
        {
            // Feed heartbeats carry the sender's own cycle duration.
            var healthStateUpdate = new HealthStateUpdate
            {
                Reception = DateTime.Now,
                ParticipantId = heartbeat.ParticipantId,
                TimeStamp = heartbeat.TimeStamp,
                Kind = HealthStateUpdateKind.FEED,
                CycleDuration = heartbeat.CycleDuration
            };

            ProcessHeartbeat(healthStateUpdate);
        }

        private void MetaChannelSubscriberOnParticipantHeartbeatReceived(object sender, ParticipantHeartbeat e)
        {
            ParticipantHeartBeatReceived(e);
        }

        /// <summary>
        /// Removal is acted on only for peers this participant type can pair with: publishers with
        /// subscribers or controllers, subscribers with publishers or publisher-subscribers. Any
        /// other peer is only dropped from the incompatible set. Participants of any other own type
        /// ignore removals entirely.
        /// </summary>
        /// <summary>
        /// Counterpart of MetaChannelConfigurationsRemoved: a compatible endpoint gets a health
        /// item (reported once its heartbeats arrive), any other is remembered as incompatible.
        /// </summary>
        private void MetaChannelConfigurationsAdded(object sender, MetaChannelConfigurationChangedEventArgs e)
        {
            var configuration = e.ParticipantConfiguration;
            var compatible = false;
            // If this participant is of any other type, nothing is recorded, so heartbeats from
            // every peer are then only logged.
            switch (_participantConfig.ParticipantType)
            {
                case ParticipantType.Publisher:
                    compatible = configuration.ParticipantType.In(ParticipantType.Subscriber, ParticipantType.Controller);
                    break;
                case ParticipantType.Subscriber:
                    compatible = configuration.ParticipantType.In(ParticipantType.Publisher, ParticipantType.PublisherSubscriber);
                    break;
                default:
                    return;
            }

            if (!compatible)
            {
                // For a duplicate id, TryAdd keeps the configuration stored first.
                _knownIncompatibleEndpoints.TryAdd(configuration.Id, configuration);
                return;
            }

            // A duplicate id keeps its existing item and state. Provided topics are the names of
            // the enabled topics, or an empty array when the configuration or its topic list is
            // null.
            _knownCompatibleEndpoints.TryAdd(configuration.Id, new HealthStateItem(configuration.Id,
                configuration.Configuration?.ParticipantName, configuration.Configuration?.FailoverGroupName,
                configuration.Configuration?.TopicConfigurations?.Where(t => t.Enabled).Select(t => t.TopicName).ToArray() ?? Array.Empty<string>()));
        }

        private void MetaChannelConfigurationsRemoved(object sender, MetaChannelConfigurationChangedEventArgs e)
        {
            switch (_participantConfig.ParticipantType)
            {
                case ParticipantType.Publisher:
                    if (!e.ParticipantConfiguration.ParticipantType.In(ParticipantType.Subscriber,
                            ParticipantType.Controller))
                    {
                        _knownIncompatibleEndpoints.TryRemove(e.ParticipantConfiguration.Id,
                            out IParticipantConfig _);
                        return;
                    }

                    break;
                case ParticipantType.Subscriber:
                    if (!e.ParticipantConfiguration.ParticipantType.In(ParticipantType.Publisher, ParticipantType.PublisherSubscriber))
                    {
                        _knownIncompatibleEndpoints.TryRemove(e.ParticipantConfiguration.Id,
                            out IParticipantConfig _);
                        return;
                    }
                    break;
                default:
                    return;
            }

            // The id is removed from both maps, in case it was recorded in each.
            _knownIncompatibleEndpoints.TryRemove(e.ParticipantConfiguration.Id, out IParticipantConfig _);
            if (_knownCompatibleEndpoints.TryRemove(e.ParticipantConfiguration.Id, out var item))
            {
                // The item is taken out of the map before it is marked disconnected and published,
                // so later ticks and heartbeats no longer see it.
                item.Disconnected(true);
                _subject.OnNext(GetHealthState(item));
            }
        }

        public IObservable<IParticipantHealthState> HealthStateObserver
        {
            get
            {
                // The first read attaches the feed callback, passes the same callback to
                // RefireReceive, hooks meta-channel heartbeats and starts the timer. Later reads
                // only return the subject.
                if (!_activeSubscription)
                {
                    _subscriberManager.SubscribePublishCallBack(FeedHeartbeatReceived, false);
                    _subscriberManager.RefireReceive(FeedHeartbeatReceived);
                    _internalServiceFactory.MetaChannelSubscriber.ParticipantHeartbeatReceived += MetaChannelSubscriberOnParticipantHeartbeatReceived;
                    _activeSubscription = true;
                    // The timer starts even if the connection is currently down; a later
                    // Disconnected status stops it.
                    _ticker.Start();
                }

                return _subject;
            }
        }

        /// <summary>
        /// There is no finalizer, so cleanup happens only through this call.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer may be null if Initialize never ran.
                if (_ticker?.Enabled ?? false)
                {
                    _ticker.Stop();
                }

                // The connection handler is null if Initialize never ran.
                if (_connectionHandler != null)
                {
                    _connectionHandler.ConnectionChanged -= ConnectionHandlerOnConnectionChanged;
                    _connectionHandler.OnDisconnect -= ConnectionHandlerOnConnectionChanged;
                }

                _knownCompatibleEndpoints.Clear();
                _knownIncompatibleEndpoints.Clear();
                _subject?.Dispose();

                // Configuration-added and removed handlers are attached in Initialize and always
                // detached here; heartbeat handlers only when a subscription was made.
                if (_activeSubscription)
                {
                    _subscriberManager.UnsubscribePublishCallBack(FeedHeartbeatReceived);
                    _internalServiceFactory.MetaChannelSubscriber.ParticipantHeartbeatReceived -= MetaChannelSubscriberOnParticipantHeartbeatReceived;
                }

                // These four handlers are detached whether or not a subscription was made.
                _internalServiceFactory.MetaChannelSubscriber.PublisherConfigurationsAdded -= MetaChannelConfigurationsAdded;
                _internalServiceFactory.MetaChannelSubscriber.SubscriberConfigurationAdded -= MetaChannelConfigurationsAdded;
                _internalServiceFactory.MetaChannelSubscriber.PublisherConfigurationsRemoved -= MetaChannelConfigurationsRemoved;
                _internalServiceFactory.MetaChannelSubscriber.SubscriberConfigurationRemoved -= MetaChannelConfigurationsRemoved;
            }
        }
        /// <summary>
        /// Set only by a successful Initialize and never reset, including by Dispose.
        /// </summary>
        public bool Initialized { get; private set; }
    }
}
