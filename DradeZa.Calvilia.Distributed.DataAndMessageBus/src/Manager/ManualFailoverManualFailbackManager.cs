/*
 * Decides whether the local node is master on a bus network where mastership changes only through
 * an explicit takeover, and switches its publishers on or off to match. Enable seeds the election
 * state from the participants known to the liveliness handler. PerformTakeover raises the local
 * elevation counter, and the discovery and update callbacks step down when a peer outranks this
 * node. These paths run through UpdateIsMaster, which ranks manual takeovers by elevation counter,
 * breaks ties by lower stratum and otherwise elects the lowest stratum, then calls
 * EnablePublication or DisablePublication. State-changing members and callbacks serialize on
 * InterfaceLock, and Initialize must run before Enable or PerformTakeover.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using DradeZa.Calvilia.Base.Utility;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;

    internal class ManualFailoverManualFailbackManager : FailoverFailbackManagerBase
    {
        /// <summary>
        /// Kept so that RepublishFailoverCache can be called when this node gains publication.
        /// </summary>
        private readonly BusNetworkManager _busNetworkManager;

        /// <summary>
        /// Guards Enable and Disable against repeated calls; Disable also clears _isMaster.
        /// </summary>
        private bool _enabled;
        private bool _isInitialized;
        /// <summary>
        /// True only while the publishers are enabled for publishing; it changes only in
        /// EnablePublication, DisablePublication and the reset in Initialize.
        /// </summary>
        private bool _publicationEnabled;
        /// <summary>
        /// Written by UpdateIsMaster and cleared by Disable.
        /// </summary>
        private bool _isMaster;

        public override bool IsMaster
        {
            get
            {
                return _isMaster;
            }
        }

        public override bool IsPublicationEnabled
        {
            get
            {
                return _publicationEnabled;
            }
        }

        public ManualFailoverManualFailbackManager(BusNetworkManager busNetworkManager, string busNetworkManagerName)
            : base(busNetworkManager.exceptionHandler,
                busNetworkManager.loggingManager,
                busNetworkManager.FailoverStratum,
                busNetworkManagerName,
                FailoverFailbackMode.ManualFailoverManualFailback)
        {
            _busNetworkManager = busNetworkManager;
            // The prefix is the namespace and class name joined by a colon, prepended to every log
            // and error message below.
            LogMessagePrefix = string.Format(CultureInfo.InvariantCulture, "{0}: {1}", typeof(ManualFailoverManualFailbackManager).Namespace, "ManualFailoverManualFailbackManager");
        }

        /// <summary>
        /// Repeated calls return early, so base.Initialize runs once per initialization;
        /// publication starts off and is turned on only when UpdateIsMaster elects this node.
        /// </summary>
        public override void Initialize(int domainId, LivelinessTopicHandler livelinessTopicHandler)
        {
            lock (InterfaceLock)
            {
                if (_isInitialized)
                {
                    return;
                }

                base.Initialize(domainId, livelinessTopicHandler);

                _publicationEnabled = false;
                DomainId = domainId;
                _isInitialized = true;
            }
        }

        public override void Enable()
        {
            lock (InterfaceLock)
            {
                // Fence
                Fence.CheckCallerInitialized(_isInitialized, "Enable");

                if (_enabled)
                {
                    return;
                }

                // Init state
                Reason = LivelinessTopicHandler.LocalParticipantState.ElevationReason;

                ElevationCounter = LivelinessTopicHandler.LocalParticipantState.ElevationCounter;
                HighestElevationCounter = ElevationCounter;

                // Other participant known in the domain ?
                foreach (ParticipantState state in LivelinessTopicHandler.ConnectedParticipants.Values.Union(LivelinessTopicHandler.NotConnectedParticipants.Values))
                {
                    UpdateHighestKnownStratum(state);
                    UpdateHighestElevationCounter(state);
                }

                // Transition Mode ?
                if (IsTransitionMode())
                {
                    // Transition mode means the local participant last ran another, defined mode;
                    // a Failover elevation is recast as ManualTakeover so this node keeps claiming
                    // mastership by its elevation counter under this mode's rules.
                    if (Reason == FailoverFailbackElevationReasonKind.Failover)
                    {
                        Reason = FailoverFailbackElevationReasonKind.ManualTakeover;
                    }

                    ApplyTransitionFromOtherModes();
                }
                else
                {
                    // In the normal path the DDS publisher and writer of each registered publisher
                    // are enabled first; UpdateIsMaster then decides whether the publishers
                    // themselves are enabled.
                    foreach (AbstractPublisher publisher in AllLocalCalviliaPublishers)
                    {
                        publisher.DdsPublisher.Enable();
                        publisher.DdsDataWriterUntyped.Enable();
                    }

                    UpdateIsMaster();
                }

                // Peers receive the new state in either branch.
                PublishUpdatedState();

                _enabled = true;
            }
        }

        public override void Disable()
        {
            lock (InterfaceLock)
            {
                // The _enabled check comes before the fence, so disabling a manager that is
                // uninitialized or already disabled returns quietly instead of failing.
                if (!_enabled)
                {
                    return;
                }

                // Fence
                Fence.CheckCallerInitialized(_isInitialized, "Disable");

                // Publishers are disabled before mastership is cleared; the DDS entities enabled
                // in Enable are left as they are.
                DisablePublication();

                _enabled = false;
                _isMaster = false;
            }
        }

        public override void DeInitialize()
        {
            lock (InterfaceLock)
            {
                base.DeInitialize();

                // Fence
                if (_isInitialized)
                {
                    // Disable takes InterfaceLock again on the same thread, which C# locks allow.
                    Disable();
                    _isInitialized = false;
                }
            }
        }

        public override void RegisterPublisher(AbstractPublisher publisher)
        {
            lock (InterfaceLock)
            {
                AllLocalCalviliaPublishers.Add(publisher);

                // A publisher that joins while this node publishes is fully enabled; otherwise
                // only its DDS publisher and writer are enabled, and EnablePublication turns it on
                // later.
                if (_enabled && _publicationEnabled)
                {
                    publisher.Enable();
                }
                else
                {
                    publisher.DdsPublisher.Enable();
                    publisher.DdsDataWriterUntyped.Enable();
                }
            }
        }

        public override void UnregisterPublisher(AbstractPublisher publisher)
        {
            lock (InterfaceLock)
            {
                // Removing a publisher does not disable it.
                AllLocalCalviliaPublishers.Remove(publisher);
            }
        }

        public override void PerformTakeover()
        {
            lock (InterfaceLock)
            {
                // Fence
                Fence.CheckCallerInitialized(_isInitialized, "PerformTakeover");

                LoggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(
                    new List<KeyValuePair<string, string>>() { LogBusNetworkManagerNameProperty },
                    "{0}.{1}",
                    LogMessagePrefix,
                    "PerformTakeover");

                // The fence rejects an uninitialized manager; this check also rejects one that is
                // initialized but disabled.
                if (!_enabled)
                {
                    throw new InvalidOperationException("Cannot perform failover on a Failover and Failback manager that is not enabled");
                }

                // Handle Manual takeover
                Reason = FailoverFailbackElevationReasonKind.ManualTakeover;
                // Example: with HighestElevationCounter at 3, both counters become 4;
                // UpdateIsMaster then elects this node unless a connected manual peer has more
                // than 4, or has 4 and a stratum no greater than this node's.
                HighestElevationCounter = ++HighestElevationCounter;
                ElevationCounter = HighestElevationCounter;

                UpdateIsMaster();

                PublishUpdatedState();

                // The failover event is raised even if UpdateIsMaster did not elect this node.
                OnFailoverPerformed();
            }
        }

        protected override void LivelinessTopicHandlerOnMatchingParticipantDiscovered(object sender, MatchingParticipantChangedEventArgs args)
        {
            lock (InterfaceLock)
            {
                try
                {
                    ParticipantState otherState = args.NewState;

                    // Peers whose mode fails CheckModeCompatibility are ignored, and no state is
                    // published for them.
                    if (!CheckModeCompatibility(otherState))
                    {
                        return;
                    }

                    UpdateHighestKnownStratum(otherState);
                    UpdateHighestElevationCounter(otherState);

                    if (IsMaster)
                    {
                        // A master steps down for a peer with a lower stratum only when its own
                        // mastership did not come from a manual takeover; a peer's manual takeover
                        // outranks a non-manual master outright.
                        if (otherState.FailoverStratum < Stratum && Reason != FailoverFailbackElevationReasonKind.ManualTakeover)
                        {
                            OnNewMasterFound();
                        }
                        else if (otherState.ElevationReason == FailoverFailbackElevationReasonKind.ManualTakeover)
                        {
                            if (Reason != FailoverFailbackElevationReasonKind.ManualTakeover)
                            {
                                OnNewMasterFound();
                            }
                            else
                            {
                                // Between two manual takeovers the larger counter wins, and equal
                                // counters go to the lower stratum. Example: both at counter 5,
                                // this node stratum 2, peer stratum 1, so this node steps down.
                                if (ElevationCounter < otherState.ElevationCounter)
                                {
                                    OnNewMasterFound();
                                }
                                else if (ElevationCounter == otherState.ElevationCounter)
                                {
                                    if (Stratum > otherState.FailoverStratum)
                                    {
                                        OnNewMasterFound();
                                    }
                                }
                            }
                        }
                    }

                    // State is published for every compatible discovery, whether or not mastership
                    // changed.
                    PublishUpdatedState();
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and reported through the bus-network error event; they
                    // do not propagate to the liveliness handler.
                    string message = string.Format(
                        CultureInfo.CurrentCulture,
                        "{0} An error occurred while treating notification of departure of a peer. Contact dev team if this occurs frequently. Error: {1}",
                        LogMessagePrefix, ex.Message);

                    LoggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(ex, message);

                    OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(message, ex));
                }
            }
        }

        protected override void LivelinessTopicHandlerOnMatchingParticipantUpdated(object sender, MatchingParticipantChangedEventArgs args)
        {
            lock (InterfaceLock)
            {
                try
                {
                    ParticipantState participantState = args.NewState;

                    // Incompatible peers are skipped, and no state is published for them.
                    if (CheckModeCompatibility(participantState))
                    {
                        UpdateHighestKnownStratum(participantState);
                        UpdateHighestElevationCounter(participantState);

                        // Unlike discovery, an update only weighs manual takeovers; a lower
                        // stratum alone does not make this master step down.
                        if (_isMaster && participantState.ElevationReason == FailoverFailbackElevationReasonKind.ManualTakeover)
                        {
                            if (Reason != FailoverFailbackElevationReasonKind.ManualTakeover)
                            {
                                // Other participant is the new master
                                OnNewMasterFound();
                            }
                            else
                            {
                                if (ElevationCounter < participantState.ElevationCounter)
                                {
                                    // Other participant is the new master
                                    OnNewMasterFound();
                                }
                                else if (ElevationCounter == participantState.ElevationCounter)
                                {
                                    if (Stratum > participantState.FailoverStratum)
                                    {
                                        // Other participant is the new master
                                        OnNewMasterFound();
                                    }
                                }
                            }
                        }

                        PublishUpdatedState();
                    }
                }
                catch (Exception ex)
                {
                    string message = string.Format(
                        CultureInfo.CurrentCulture,
                        "{0} An error occurred while treating notification of departure of a peer. Contact dev team if this occurs frequently. Error: {1}",
                        LogMessagePrefix, ex.Message);

                    LoggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(ex, message);

                    OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(message, ex));
                }
            }
        }

        protected override void LivelinessTopicHandlerOnMatchingParticipantDeparted(object sender, MatchingParticipantChangedEventArgs args)
        {
            // Cf. only used by Automatic takeover
        }

        /// <summary>
        /// Publishers that need the failover cache are held under their own interfaceLock while the
        /// cache is republished and every publisher is enabled, so code taking those locks waits;
        /// the finally releases them if a step throws.
        /// </summary>
        private void EnablePublication()
        {
            if (_publicationEnabled)
            {
                return;
            }

            try
            {
                foreach (AbstractPublisher publisher in AllLocalCalviliaPublishers)
                {
                    if (publisher.needFailoverCache)
                    {
                        System.Threading.Monitor.Enter(publisher.interfaceLock);
                    }
                }

                _busNetworkManager.RepublishFailoverCache();

                foreach (AbstractPublisher publisher in AllLocalCalviliaPublishers)
                {
                    publisher.Enable();
                }

                // The flag is set only after every publisher was enabled, so a throw leaves it
                // false and a later call tries again.
                _publicationEnabled = true;
            }
            finally
            {
                foreach (AbstractPublisher publisher in AllLocalCalviliaPublishers)
                {
                    if (publisher.needFailoverCache)
                    {
                        System.Threading.Monitor.Exit(publisher.interfaceLock);
                    }
                }
            }
        }

        private void DisablePublication()
        {
            if (!_publicationEnabled)
            {
                return;
            }

            // The flag is cleared before the loop, so a throw while disabling still leaves the
            // manager marked as not publishing.
            _publicationEnabled = false;
            foreach (AbstractPublisher publisher in AllLocalCalviliaPublishers)
            {
                publisher.Disable();
            }
        }

        #region Transitions

        /// <summary>
        /// With connected peers, the master flag recorded under the previous mode is compared with
        /// the new election, and only a gain of mastership clears Reason and raises the failover
        /// event. With no connected peers, UpdateIsMaster always elects this node and no event is
        /// raised.
        /// </summary>
        private void ApplyTransitionFromOtherModes()
        {
            if (LivelinessTopicHandler.ConnectedParticipants.Values.Any())
            {
                // Update state
                bool wasMaster = LivelinessTopicHandler.LocalParticipantState.IsMaster;
                UpdateIsMaster();

                // Check if we become master
                if (!wasMaster && _isMaster)
                {
                    Reason = FailoverFailbackElevationReasonKind.Undefined;
                    OnFailoverPerformed();
                }
            }
            else
            {
                UpdateIsMaster();
            }
        }

        /// <summary>
        /// Clears this node's claim before recomputing, so UpdateIsMaster treats it as non-manual:
        /// any connected manual peer, or any connected peer whose stratum is not above its own,
        /// makes it non-master. The failback event is raised whatever the outcome.
        /// </summary>
        private void OnNewMasterFound()
        {
            Reason = FailoverFailbackElevationReasonKind.Undefined;
            ElevationCounter = 0;

            UpdateIsMaster();

            PublishUpdatedState();

            OnFailbackPerformed();
        }
        #endregion
        /// <summary>
        /// Only connected peers count. Example: this node is manual with counter 4 and stratum 2,
        /// and its manual peers have counters 3 and 4, the latter at stratum 5; all are at or below
        /// 4, and 5 is above 2, so this node is master. Without manual claims the lowest stratum
        /// wins, and an equal stratum elects neither node.
        /// </summary>
        private void UpdateIsMaster()
        {
            ParticipantState[] manualParticipants = LivelinessTopicHandler.ConnectedParticipants.Values.Where(p => p.ElevationReason == FailoverFailbackElevationReasonKind.ManualTakeover).ToArray();

            if (Reason == FailoverFailbackElevationReasonKind.ManualTakeover)
            {
                _isMaster = !manualParticipants.Any()
                            || manualParticipants.All(p => p.ElevationCounter <= ElevationCounter);
                manualParticipants = manualParticipants.Where(p => p.ElevationCounter == ElevationCounter).ToArray();

                if (_isMaster && manualParticipants.Any())
                {
                    _isMaster = manualParticipants.All(p => p.FailoverStratum > Stratum);
                }
            }
            else if (manualParticipants.Any())
            {
                _isMaster = false;
            }
            else
            {
                _isMaster = LivelinessTopicHandler.ConnectedParticipants.Values.All(p => p.FailoverStratum > Stratum);
            }

            // Publication follows the result on every call; both helpers return early when already
            // in the requested state.
            if (_isMaster)
            {
                EnablePublication();
            }
            else
            {
                DisablePublication();
            }
        }

        /// <summary>
        /// True when the local participant state records a defined mode other than manual failover
        /// with manual failback.
        /// </summary>
        private bool IsTransitionMode()
        {
            return LivelinessTopicHandler.LocalParticipantState.FailoverFailbackMode != FailoverFailbackMode.ManualFailoverManualFailback
                   && LivelinessTopicHandler.LocalParticipantState.FailoverFailbackMode != FailoverFailbackMode.Undefined;
        }
    }
}
