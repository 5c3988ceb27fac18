/*
 * Decides whether the local bus participant is master, and so whether its publishers may publish,
 * by comparing its failover stratum, elevation reason and elevation counter with the peer states
 * reported by the liveliness topic handler. Enable seeds the local counters from the last
 * published local state and from every known peer. The discovered, updated and departed peer
 * callbacks either step down (failback) or elevate with a fresh counter (failover).
 * PerformTakeover lets the user force elevation with a counter above any seen. Every path funnels
 * into UpdateIsMaster, which toggles publication, and then PublishUpdatedState, all under
 * InterfaceLock, which is re-entered freely by nested calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using Exception = System.Exception;

    /// <summary>
    /// Reliability manager for participants in the AutomaticFailoverManualFailback mode.
    /// The failover detection is done automatically by a participant becoming master
    /// the failback happens after the user calls PerformTakeover manually.
    ///
    /// Each MANUAL participant start non-elevated and does not publish.
    ///  - The first time such a manual participants arrives in a RWS domain,
    ///    the manual participant elevates to master if it has the lowest stratum.
    ///  - Over the next enablement of a manual participant, if one or more elevated master participants are present,
    ///    the participant integrates within the domain in an elevated SUCCESSOR state only if the participant has a lower stratum number
    ///    than all the existing elevated MASTER participants; otherwise the new manual participant becomes non-elevated and does not publish.
    /// </summary>
    class AutoFailoverManualFailbackManager : FailoverFailbackManagerBase
    {
        /// <summary>
        /// Owner used only to republish its failover cache when publication is switched on.
        /// </summary>
        private readonly BusNetworkManager _busNetworkManager;
        /// <summary>
        /// Set by Enable and cleared by Disable; the peer callbacks still run while it is false,
        /// but PerformTakeover refuses to act.
        /// </summary>
        private bool _enabled;
        private bool _isInitialized;
        /// <summary>
        /// Tracks whether the publishers were enabled for publication, so EnablePublication and
        /// DisablePublication each run their loops only once per transition.
        /// </summary>
        private bool _isPublicationEnabled;
        /// <summary>
        /// Result of the last UpdateIsMaster run; Disable forces it to false without touching the
        /// elevation reason or counter.
        /// </summary>
        private bool _isMaster;

        public override bool IsMaster => _isMaster;
        public override bool IsPublicationEnabled => _isPublicationEnabled;

        public AutoFailoverManualFailbackManager(BusNetworkManager busNetworkManager, string busNetworkManagerName)
            : base(busNetworkManager.exceptionHandler, busNetworkManager.loggingManager, busNetworkManager.FailoverStratum, busNetworkManagerName, FailoverFailbackMode.AutomaticFailoverManualFailback)
        {
            _busNetworkManager = busNetworkManager;
            LogMessagePrefix = $"{typeof(AutoFailoverManualFailbackManager).Namespace}: AutoFailoverManualFailbackManager";
        }

        public override void Initialize(int domainId, LivelinessTopicHandler livelinessTopicHandler)
        {
            lock (InterfaceLock)
            {
                if (!_isInitialized)
                {
                    // Initialize is idempotent: a second call is ignored, so the base handler and
                    // domain id are set only by the first one.
                    base.Initialize(domainId, livelinessTopicHandler);
                    _isPublicationEnabled = false;
                    DomainId = domainId;
                    _isInitialized = true;
                }
            }
        }

        public override void DeInitialize()
        {
            lock (InterfaceLock)
            {
                // Base teardown runs on every call, but Disable runs only while still flagged as
                // initialized, because Disable checks that flag through Fence and would otherwise
                // fail.
                base.DeInitialize();
                if (_isInitialized)
                {
                    // t11 disable
                    Disable();
                    _isInitialized = false;
                }
            }
        }

        public override void Enable()
        {
            lock (InterfaceLock)
            {
                // Enable requires a prior Initialize; a repeated Enable while already enabled does
                // nothing.
                Fence.CheckCallerInitialized(_isInitialized, nameof(Enable));
                if (!_enabled)
                {
                    _isPublicationEnabled = false;
                    _isMaster = false;

                    // Restores the elevation reason and counter this participant last published,
                    // so a participant that was elevated before can keep its place.
                    Reason = LivelinessTopicHandler.LocalParticipantState.ElevationReason;
                    ElevationCounter = LivelinessTopicHandler.LocalParticipantState.ElevationCounter;
                    // HighestElevationCounter starts at the own counter and is then raised by
                    // every connected and every lost peer, so a later takeover or failover picks a
                    // counter above all of them.
                    HighestElevationCounter = ElevationCounter;

                    // collect the state of all the peers previously connected and currently connected
                    foreach (var peerState in LivelinessTopicHandler.ConnectedParticipants.Values.Union(LivelinessTopicHandler.NotConnectedParticipants.Values))
                    {
                        UpdateHighestKnownStratum(peerState);
                        UpdateHighestElevationCounter(peerState);
                    }

                    // t12/t15 enabling manual participant when auto participant present
                    // t13 enabling elevated manual participant
                    switch (LivelinessTopicHandler.LocalParticipantState.FailoverFailbackMode)
                    {
                        // When the last published local mode was Undefined or manual-manual, the
                        // restored reason and counter are kept and UpdateIsMaster decides from
                        // them; any other mode falls to the default branch and starts unelevated.
                        case FailoverFailbackMode.Undefined:
                        case FailoverFailbackMode.ManualFailoverManualFailback:
                            ApplyTransitionFromOtherModes();
                            break;
                        // t10 root case
                        default: 
                            // Unelevated start: reason Undefined and counter 0, so UpdateIsMaster
                            // uses the stratum-only rules.
                            Reason = FailoverFailbackElevationReasonKind.Undefined;
                            ElevationCounter = 0;
                            // Only the underlying DDS publisher and writer are enabled here;
                            // whether the publishers actually publish is decided by UpdateIsMaster
                            // through EnablePublication or DisablePublication.
                            foreach (var publisher in AllLocalCalviliaPublishers)
                            {
                                publisher.DdsPublisher.Enable();
                                publisher.DdsDataWriterUntyped.Enable();
                            }

                            UpdateIsMaster();
                            break;
                    }
                    
                    // The new state is published in both branches before the enabled flag is set,
                    // so peers see the reason and counter chosen above.
                    PublishUpdatedState();
                    _enabled = true;
                }
            }
        }

        public override void Disable()
        {
            lock (InterfaceLock)
            {
                if (_enabled)
                {
                    Fence.CheckCallerInitialized(_isInitialized, nameof(Disable));
                    // Publication is stopped before the flags are cleared; the elevation reason
                    // and counter are left as they are.
                    DisablePublication();
                    _enabled = false;
                    _isMaster = false;
                }
            }
        }

        public override void UnregisterPublisher(AbstractPublisher publisher)
        {
            lock (InterfaceLock)
            {
                // Removing a publisher that was never registered relies on the collection's own
                // Remove behaviour; nothing else is undone.
                AllLocalCalviliaPublishers.Remove(publisher);
            }
        }

        public override void RegisterPublisher(AbstractPublisher publisher)
        {
            lock (InterfaceLock)
            {
                // A publisher registered while this participant publishes is enabled at once;
                // otherwise only its DDS entities are enabled and it waits for the next
                // EnablePublication.
                AllLocalCalviliaPublishers.Add(publisher);
                // t11 enable newly created publisher in Manual with publications enabled
                if (_enabled && _isPublicationEnabled)
                    publisher.Enable();
                else
                {
                    publisher.DdsPublisher.Enable();
                    publisher.DdsDataWriterUntyped.Enable();
                }
            }
        }

        public override void PerformTakeover()
        {
            lock (InterfaceLock)
            {
                // Requires Initialize and, just below, Enable; calling it while disabled throws
                // InvalidOperationException.
                Fence.CheckCallerInitialized(_isInitialized, nameof(PerformTakeover));
                var loggingTraceHandle = LoggingManager?.StdkFrameworkLoggingTraceHandler.Start(
                    new List<KeyValuePair<string, string>> {LogBusNetworkManagerNameProperty}, "{0}.{1}", new object[] {LogMessagePrefix, nameof(PerformTakeover)});

                if (!_enabled)
                    throw new InvalidOperationException("Cannot perform failover on a Failover and Failback manager that is not enabled");

                Reason = FailoverFailbackElevationReasonKind.ManualTakeover;
                // The new counter is one above the highest ever seen, e.g. highest 3 gives 4, so
                // any connected manual takeover master with an older counter yields; a peer with
                // the same counter wins only with a lower stratum number, as checked in
                // UpdateIsMaster.
                var newHighestElevationCounter = HighestElevationCounter + 1;
                HighestElevationCounter = newHighestElevationCounter;
                ElevationCounter = newHighestElevationCounter;
                // UpdateIsMaster may still leave this participant non-master if a manual takeover
                // peer already holds an equal or higher counter; the state is published and the
                // failover event raised regardless.
                UpdateIsMaster();
                PublishUpdatedState();
                OnFailoverPerformed();

                LoggingManager?.StdkFrameworkLoggingTraceHandler.Stop(loggingTraceHandle);
            }
        }

        /// <summary>
        /// Reacts to a newly seen peer only while this participant is master, deciding whether to
        /// step down to the newcomer; the raised highest stratum and counter are recorded first so
        /// a later takeover or failover picks numbers above them.
        /// </summary>
        protected override void LivelinessTopicHandlerOnMatchingParticipantDiscovered(object sender, MatchingParticipantChangedEventArgs args)
        {
            lock (InterfaceLock)
            {
                try
                {
                    var newPeerState = args.NewState;

                    // Peers in an incompatible mode are ignored entirely: no counter update, no
                    // decision and no publication.
                    if (CheckModeCompatibility(newPeerState))
                    {
                        UpdateHighestKnownStratum(newPeerState);
                        UpdateHighestElevationCounter(newPeerState);

                        // t7 - temporarily separate cases, although cases t7 else and t20 except elevation counter check are the same      
                        // we have to wait for all elevation counters to be set up in current domain before the take-over as failover
                        if (_isMaster)
                        {
                            // The branches below run in order: a Failover master, then a
                            // ManualTakeover master, then a master with any other non-Undefined
                            // reason, then, only while unelevated, a peer with a lower stratum
                            // number.
                            if (newPeerState.IsMaster && newPeerState.ElevationReason == FailoverFailbackElevationReasonKind.Failover)
                            {
                                // A participant elevated by manual takeover never yields to a
                                // Failover master.
                                if (Reason != FailoverFailbackElevationReasonKind.ManualTakeover)
                                {
                                    switch (Reason)
                                    {
                                        // t16
                                        case FailoverFailbackElevationReasonKind.Undefined:
                                        // An unelevated master, or one with any reason other than
                                        // Failover, yields to a Failover master unconditionally.
                                        default:
                                            OnNewMasterFound();
                                            break;
                                        // t20
                                        case FailoverFailbackElevationReasonKind.Failover:
                                            // Between two Failover masters the higher counter
                                            // wins; e.g. own 2 against peer 3 steps down.
                                            if (ElevationCounter < newPeerState.ElevationCounter)
                                                OnNewMasterFound();
                                            else if (ElevationCounter == newPeerState.ElevationCounter)
                                            {
                                                // On equal counters the lower stratum number wins;
                                                // e.g. own stratum 4 against the peer's 2 steps
                                                // down, own 2 against the peer's 4 stays master, and
                                                // equal strata keep both.
                                                if (Stratum > newPeerState.FailoverStratum)
                                                    OnNewMasterFound();
                                            }

                                            break;
                                    }
                                }
                            }
                            else if (newPeerState.IsMaster && newPeerState.ElevationReason == FailoverFailbackElevationReasonKind.ManualTakeover)
                            {
                                // A ManualTakeover master makes every other kind of master step
                                // down; only another ManualTakeover master is compared by counter
                                // and then stratum.
                                switch (Reason)
                                {
                                    // t17
                                    case FailoverFailbackElevationReasonKind.Undefined:
                                    default:
                                        OnNewMasterFound();
                                        break;
                                    // t21
                                    case FailoverFailbackElevationReasonKind.ManualTakeover:
                                        if (ElevationCounter < newPeerState.ElevationCounter)
                                            OnNewMasterFound();
                                        else if (ElevationCounter == newPeerState.ElevationCounter)
                                        {
                                            if (Stratum > newPeerState.FailoverStratum)
                                                OnNewMasterFound();
                                        }
                                        break;
                                }
                            }
                            // t11 present peer is master
                            else if (newPeerState.IsMaster && newPeerState.ElevationReason != FailoverFailbackElevationReasonKind.Undefined)
                                OnNewMasterFound();
                            // t7 present peer is not master but has hihgher stratum
                            else if (newPeerState.FailoverStratum < Stratum && Reason == FailoverFailbackElevationReasonKind.Undefined)
                                OnNewMasterFound();
                        }
                        
                        // The local state is republished after every compatible discovery, even
                        // when nothing changed; OnNewMasterFound has already published once in the
                        // step-down case.
                        PublishUpdatedState();
                    }
                }
                catch (Exception e)
                {
                    var errorMessage = $"{LogMessagePrefix} " +
                                       "An error occurred while treating notification of departure of a peer. " +
                                       $"Contact dev team if this occurs frequently. Error: {e.Message}";
                    LoggingManager.StdkFrameworkLoggingApplicationHandler.Error(e, errorMessage);
                    OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(errorMessage, e));
                }
            }
        }

        /// <summary>
        /// Same decision as on discovery, but it looks only at the peer's elevation reason, not its
        /// IsMaster flag, and has no rule for Undefined-reason peers or other reasons.
        /// </summary>
        protected override void LivelinessTopicHandlerOnMatchingParticipantUpdated(object sender, MatchingParticipantChangedEventArgs args)
        {
            lock (InterfaceLock)
            {
                try
                {
                    var newPeerState = args.NewState;

                    if (CheckModeCompatibility(newPeerState))
                    {
                        UpdateHighestKnownStratum(newPeerState);
                        UpdateHighestElevationCounter(newPeerState);

                        // t7 - temporarily separate cases, although cases t7 else and t20 except elevation counter check are the same
                        //      we have to wait for all elevation counters to be set up in current domain before the take-over as failover
                        if (_isMaster && newPeerState.ElevationReason == FailoverFailbackElevationReasonKind.Failover)
                        {
                            // As on discovery, a Failover-reason peer never displaces a manual
                            // takeover master, and between Failover masters the counter and then
                            // the lower stratum number decide.
                            if (Reason != FailoverFailbackElevationReasonKind.ManualTakeover)
                            {
                                switch (Reason)
                                {
                                    // t16
                                    case FailoverFailbackElevationReasonKind.Undefined:
                                    default:
                                        OnNewMasterFound();
                                        break;
                                    // t20
                                    case FailoverFailbackElevationReasonKind.Failover:
                                        if (ElevationCounter < newPeerState.ElevationCounter)
                                            OnNewMasterFound();
                                        else if (ElevationCounter == newPeerState.ElevationCounter)
                                        {
                                            if (Stratum > newPeerState.FailoverStratum)
                                                OnNewMasterFound();
                                        }
                                        break;
                                }
                            }
                        }
                        else if (_isMaster && newPeerState.ElevationReason == FailoverFailbackElevationReasonKind.ManualTakeover)
                        {
                            // A ManualTakeover peer displaces any master except one also elevated
                            // by ManualTakeover with a higher counter, or an equal counter and a
                            // lower stratum number.
                            switch (Reason)
                            {
                                // t17
                                case FailoverFailbackElevationReasonKind.Undefined:
                                default:
                                    OnNewMasterFound();
                                    break;
                                // t21
                                case FailoverFailbackElevationReasonKind.ManualTakeover:
                                    if (ElevationCounter < newPeerState.ElevationCounter)
                                        OnNewMasterFound();
                                    else if (ElevationCounter == newPeerState.ElevationCounter)
                                    {
                                        if (Stratum > newPeerState.FailoverStratum)
                                            OnNewMasterFound();
                                    }
                                    break;
                            }
                        }

                        PublishUpdatedState();
                    }
                }
                catch (Exception e)
                {
                    var errorMessage = $"{LogMessagePrefix} " +
                                       "An error occurred while treating notification of departure of a peer. " +
                                       $"Contact dev team if this occurs frequently. Error: {e.Message}";
                    LoggingManager.StdkFrameworkLoggingApplicationHandler.Error(e, errorMessage);
                    OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(errorMessage, e));
                }
            }
        }

        /// <summary>
        /// Handles the loss of a peer that was master in a compatible mode by deciding whether this
        /// participant should take over through an automatic failover.
        /// </summary>
        protected override void LivelinessTopicHandlerOnMatchingParticipantDeparted(object sender, MatchingParticipantChangedEventArgs args)
        {
            lock (InterfaceLock)
            {
                try
                {
                    var oldPeerState = args.PreviousState;
                    // The previous state is used because the departed peer can no longer report a
                    // current one; non-master departures are ignored.
                    if (CheckModeCompatibility(oldPeerState) && oldPeerState.IsMaster)
                    {
                        var failover = false;

                        // t8 / t9 FO due to previous node / elevated loss
                        if (oldPeerState.ElevationReason == FailoverFailbackElevationReasonKind.Undefined
                            || oldPeerState.ElevationReason == FailoverFailbackElevationReasonKind.ManualTakeover
                            || (oldPeerState.FailoverStratum == HighestKnownStratum))
                        {
                            // The loss of an unelevated, manually elevated or highest-stratum
                            // master triggers failover when no peers remain connected or every
                            // remaining peer has a higher stratum number, i.e. this participant
                            // has the lowest stratum left.
                            failover = (LivelinessTopicHandler.ConnectedParticipants.Values.Count == 0)
                                       || LivelinessTopicHandler.ConnectedParticipants.Values.All(p => p.FailoverStratum > Stratum);
                        }
                        // t18
                        else if (oldPeerState.ElevationReason == FailoverFailbackElevationReasonKind.Failover)
                        {
                            // Because && binds tighter than ||, this is: no connected peers, or
                            // else this participant's stratum is above the departed one's and is
                            // the lowest among connected peers whose stratum is above the departed
                            // one's. E.g. departed 2, self 3, peers 1 and 4: true, since peer 1 is
                            // not considered.
                            failover = (LivelinessTopicHandler.ConnectedParticipants.Values.Count == 0)
                                       || LivelinessTopicHandler.ConnectedParticipants.Values
                                           .Where(p => p.FailoverStratum > oldPeerState.FailoverStratum)
                                           .All(p => p.FailoverStratum > Stratum)
                                       && Stratum > oldPeerState.FailoverStratum;
                        }

                        // t8 / t9 / t18 react to elevated node loss or lower stratum node loss
                        if (failover)
                        {
                            // The failover counter is one above the highest seen, so it outranks
                            // every Failover peer recorded so far; UpdateIsMaster confirms against
                            // the current Failover peers before publishing.
                            Reason = FailoverFailbackElevationReasonKind.Failover;
                            var newHighestElevationCounter = HighestElevationCounter + 1;
                            HighestElevationCounter = newHighestElevationCounter;
                            ElevationCounter = newHighestElevationCounter;
                            UpdateIsMaster();
                            PublishUpdatedState();
                            // The failover event is raised whenever failover was decided, even if
                            // UpdateIsMaster ended up non-master.
                            OnFailoverPerformed();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception is logged and turned into a bus network error event instead of
                    // escaping the liveliness callback.
                    var errorMessage = $"{LogMessagePrefix} " +
                                       "An error occurred while treating notification of departure of a peer. " +
                                       $"Contact dev team if this occurrs frequently. Error: {e.Message}";
                    LoggingManager.StdkFrameworkLoggingApplicationHandler.Error(e, errorMessage);
                    OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(errorMessage, e));
                }
            }
        }

        private void EnablePublication()
        {
            lock (InterfaceLock)
            {
                // Runs only on the transition from not publishing to publishing; repeated calls do
                // nothing.
                if (!_isPublicationEnabled)
                {
                    try
                    {
                        // Each publisher that needs the failover cache is locked before the cache
                        // is republished, so it cannot publish concurrently until it is enabled.
                        // The finally block releases the same set, so AllLocalCalviliaPublishers must
                        // not change in between; this is guaranteed only while InterfaceLock is
                        // held.
                        foreach (var pub in AllLocalCalviliaPublishers)
                        {
                            if (pub.needFailoverCache)
                                Monitor.Enter(pub.interfaceLock);
                        }

                        // The failover cache is republished while the locks of publishers needing
                        // it are held and before any publisher is enabled for publication.
                        _busNetworkManager.RepublishFailoverCache();
                        
                        foreach (var publisher in AllLocalCalviliaPublishers)
                        {
                            publisher.Enable();
                        }

                        // The flag is set only after every publisher was enabled, so if any step
                        // throws it stays false and the next UpdateIsMaster tries the whole
                        // sequence again.
                        _isPublicationEnabled = true;
                    }
                    finally
                    {
                        // Exits exactly the monitors entered above, selected by the same
                        // needFailoverCache test on the same unchanged collection.
                        foreach (var pub in AllLocalCalviliaPublishers)
                        {
                            if (pub.needFailoverCache)
                                Monitor.Exit(pub.interfaceLock);
                        }
                    }
                }
            }
        }

        private void DisablePublication()
        {
            lock (InterfaceLock)
            {
                if (_isPublicationEnabled)
                {
                    foreach (var publisher in AllLocalCalviliaPublishers)
                    {
                        // Each publisher is disabled for publication; nothing here changes master
                        // state, which the caller manages.
                        publisher.Disable();
                    }

                    _isPublicationEnabled = false;
                }
            }
        }

        /// <summary>
        /// Manual - Manual integration with presence of:
        ///  - any manual elevated master                        t12
        ///  - any manual unelevated master (Manual elevating)   t15
        ///  - any automatic master (Manual non-elevating)       t13 and t14
        /// </summary>
        private void ApplyTransitionFromOtherModes()
        {
            // Called from Enable with the lock held. With peers present, only the transition from
            // non-master in the last published state to master counts as an elevation.
            if (LivelinessTopicHandler.ConnectedParticipants.Values.Count > 0)
            {
                // Read from the last published local state, before UpdateIsMaster changes the
                // in-memory flag.
                var oldState = LivelinessTopicHandler.LocalParticipantState.IsMaster;
                UpdateIsMaster();
                // t11 manual elevates once encountering peer besides other manuals
                if (!oldState && _isMaster)
                {
                    // The new elevation is recorded as Undefined while the restored counter is
                    // kept, then signalled as a failover.
                    Reason = FailoverFailbackElevationReasonKind.Undefined;
                    OnFailoverPerformed();
                }
            }
            else
                UpdateIsMaster();
        }

        /// <summary>
        /// Step-down path shared by all peer callbacks: clearing the reason and counter makes
        /// UpdateIsMaster use the unelevated rules, under which any elevated connected peer forces
        /// non-master.
        /// </summary>
        private void OnNewMasterFound()
        {
            Reason = FailoverFailbackElevationReasonKind.Undefined;
            ElevationCounter = 0;
            UpdateIsMaster();
            PublishUpdatedState();
            // Raised after the state is published, so listeners run once peers can already see the
            // step-down.
            OnFailbackPerformed();
        }

        /// <summary>
        /// Recomputes _isMaster from connected peers only, then switches publication to match. Only
        /// peers with the same elevation reason as this participant are compared in the two
        /// elevated branches.
        /// </summary>
        private void UpdateIsMaster()
        {
            if (Reason == FailoverFailbackElevationReasonKind.ManualTakeover)
            {
                var manualMasters = LivelinessTopicHandler.ConnectedParticipants.Values
                    .Where(p => p.ElevationReason == FailoverFailbackElevationReasonKind.ManualTakeover).ToArray();
                // ManualTakeover: master when no connected manual peer has a higher counter; e.g.
                // own 4 against peers 3 and 4 passes this step.
                _isMaster = (!manualMasters.Any()) || manualMasters.All(p => p.ElevationCounter <= ElevationCounter);
                
                // Peers tied on the counter are then beaten only by a strictly lower own stratum
                // number; with a tie at equal stratum neither side becomes master.
                manualMasters = manualMasters.Where(p => p.ElevationCounter == ElevationCounter).ToArray();
                if (_isMaster && manualMasters.Any())
                    _isMaster = manualMasters.All(p => p.FailoverStratum > Stratum);
            }
            else if (Reason == FailoverFailbackElevationReasonKind.Failover)
            {
                var failoverParticipants = LivelinessTopicHandler.ConnectedParticipants.Values
                    .Where(p => p.ElevationReason == FailoverFailbackElevationReasonKind.Failover).ToArray();
                // Failover: same rule as above; e.g. own counter 5, stratum 4, against a Failover
                // peer with counter 5 and stratum 2 ends non-master.
                _isMaster = (!failoverParticipants.Any()) || failoverParticipants.All(p => p.ElevationCounter <= ElevationCounter);
                
                failoverParticipants = failoverParticipants.Where(p => p.ElevationCounter == ElevationCounter).ToArray();
                if (_isMaster && failoverParticipants.Any())
                    _isMaster = failoverParticipants.All(p => p.FailoverStratum > Stratum);
            }
            // any elevated peer present leads to non master
            else if (LivelinessTopicHandler.ConnectedParticipants.Values.Any(p => p.ElevationReason != FailoverFailbackElevationReasonKind.Undefined))
                _isMaster = false;
            // all peers present have a higher stratum than self
            else if (LivelinessTopicHandler.ConnectedParticipants.Values.Count > 0)
                _isMaster = LivelinessTopicHandler.ConnectedParticipants.Values.All(p => p.FailoverStratum > Stratum);
            else
                _isMaster = true;

            // Publication always follows the computed role; both calls do nothing when already in
            // the matching state.
            if (_isMaster)
                EnablePublication();
            else
                DisablePublication();
        }

        /// <summary>
        /// Log the LogFOFB information of the current node.
        /// This method if for debugging when LogFOFB is activated.
        /// It allows to gather a lot of information in a loop with few to moderate code not enabled in
        /// release mode.
        /// </summary>
        /// <param name="callerName"> Name of the calling method. </param>
        [Conditional("FOFBDEBUG")]
        private void ConditionalFoFbDebugLogStateAtTransition([CallerMemberName] string callerName = null)
        {
            // Only compiled into calls when the FOFBDEBUG symbol is defined; otherwise calls to
            // this method are removed at compile time.
            var msg = new StringBuilder();
            msg.Append(LogMessagePrefix).Append(".").Append(callerName).Append(": State at transition: ");
            // Set by any listed peer, connected or lost, so the fallback text appears only when
            // both collections are empty.
            var aMatch = false;
            foreach (var p in LivelinessTopicHandler.ConnectedParticipants.Values)
            {
                msg.Append(p.BusNetworkManagerName)
                    .Append(" has stratum ").Append(p.FailoverStratum)
                    .Append(" and reason ").Append(p.ElevationReason)
                    .Append("; ");
                aMatch = true;
            }

            foreach (var p in LivelinessTopicHandler.NotConnectedParticipants.Values)
            {
                msg.Append("Lost ").Append(p.BusNetworkManagerName)
                    .Append(" had stratum ").Append(p.FailoverStratum)
                    .Append(" and reason ").Append(p.ElevationReason)
                    .Append("; ");
                aMatch = true;
            }

            if (!aMatch) msg.Append("No one matched."); 
            // LoggingManager is used here without the null check that PerformTakeover applies.
            LoggingManager.StdkFrameworkLoggingTraceHandler.Message(msg.ToString());
        }
    }
}
