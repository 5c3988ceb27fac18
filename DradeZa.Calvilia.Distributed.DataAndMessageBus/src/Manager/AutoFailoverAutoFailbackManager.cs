using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using DradeZa.Calvilia.Base.Logging.Interface;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using Exception = System.Exception;

    /// <summary>
    /// Defines the automatic fail-over and fail-back manager that works with the
    /// <see cref="LivelinessTopicHandler"/> to monitor for changes of elevation and
    /// software failures. All calls into the underlying Renlarex C# Connext DDS API
    /// are protected by a lock.
    /// </summary>
    internal sealed class AutoFailoverAutoFailbackManager : FailoverFailbackManagerBase
    {
        private readonly BusNetworkManager _busNetworkManager;

        private bool _enabled;
        private bool _isInitialized;

        private bool _isPublicationEnabled;
        private bool _isMaster;

        /// <inheritdoc/>
        public sealed override bool IsMaster
        {
            get { return _isMaster; }
        }

        /// <inheritdoc/>
        public sealed override bool IsPublicationEnabled
        {
            get { return _isPublicationEnabled; }
        }

        /// <summary>
        /// This constructor creates a new instance of the <see cref='AutoFailoverAutoFailbackManager'/>.
        /// </summary>
        /// <param name="busNetworkManager">The <see cref="BusNetworkManager"/> that was used to create the <see cref="FailoverFailbackManagerBase"/>.</param>
        /// <param name="busNetworkManagerName">
        /// The name is a combination of the domain id, the failover stratum and a unique string.
        /// The composition is domain_id.failover_stratum.unique_string
        /// </param>
        public AutoFailoverAutoFailbackManager(BusNetworkManager busNetworkManager,
            string busNetworkManagerName)
            : base(busNetworkManager.exceptionHandler, busNetworkManager.loggingManager, busNetworkManager.FailoverStratum, busNetworkManagerName, FailoverFailbackMode.AutomaticFailoverAutomaticFailback)
        {
            this._busNetworkManager = busNetworkManager;

            this.LogMessagePrefix = string.Format(CultureInfo.InvariantCulture,
                "{0}: {1}", typeof(AutoFailoverAutoFailbackManager).Namespace, "AutoFailoverAutoFailbackManager");
        }

        /// <inheritdoc/>
        public override void Initialize(int domainId, LivelinessTopicHandler livelinessTopicHandler)
        {
            lock (this.InterfaceLock)
            {
                // A second Initialize call is ignored, and the domain id from the first call is
                // kept.
                if (!this._isInitialized)
                {
                    base.Initialize(domainId, livelinessTopicHandler);
                    this._isPublicationEnabled = false;
                    this.DomainId = domainId;
                    this._isInitialized = true;
                }
            }
        }

        /// <inheritdoc/>
        public override void DeInitialize()
        {
            lock (this.InterfaceLock)
            {
                // The base is deinitialized before Disable runs here, so Disable must not depend
                // on base state that has already been torn down.
                base.DeInitialize();
                if (this._isInitialized)
                {
                    this.Disable();
                    this._isInitialized = false;
                }
            }
        }

        /// <inheritdoc/>
        public override void Enable()
        {
            lock (this.InterfaceLock)
            {
                Fence.CheckCallerInitialized(this._isInitialized, nameof(Enable));
                if (!this._enabled)
                {
                    // The last reason and counter are seeded from the local state, and then every
                    // known participant, connected or not, raises the highest stratum and counter.
                    // Later counters then stay above any value already seen.
                    this.Reason = this.LivelinessTopicHandler.LocalParticipantState.ElevationReason;
                    this.ElevationCounter = this.LivelinessTopicHandler.LocalParticipantState.ElevationCounter;
                    this.HighestElevationCounter = this.ElevationCounter;

                    foreach (ParticipantState state in this.LivelinessTopicHandler.ConnectedParticipants.Values.Union(this.LivelinessTopicHandler.NotConnectedParticipants.Values))
                    {
                        this.UpdateHighestKnownStratum(state);
                        this.UpdateHighestElevationCounter(state);
                    }

                    // Coming from a mode with manual failback, the current master keeps its role.
                    // Any other mode starts fresh with no reason and counter 0.
                    switch (this.LivelinessTopicHandler.LocalParticipantState.FailoverFailbackMode)
                    {
                        case FailoverFailbackMode.AutomaticFailoverManualFailback:
                        case FailoverFailbackMode.ManualFailoverManualFailback:
                            this.ApplyTransitionFromOtherModes();
                            break;
                        default:
                            this.Reason = FailoverFailbackElevationReasonKind.Undefined;
                            this.ElevationCounter = 0;
                            // DDS entities are enabled even on a slave. _isMaster alone decides
                            // publication, through publisher.Enable in UpdateIsMaster.
                            foreach (AbstractPublisher publisher in AllLocalCalviliaPublishers)
                            {
                                publisher.DdsPublisher.Enable();
                                publisher.DdsDataWriterUntyped.Enable();
                            }
                            this.UpdateIsMaster();
                            break;
                    }

                    // The state is published on every enable, so peers learn of this bus even when
                    // it stays a slave.
                    this.PublishUpdatedState();

                    this._enabled = true;

                }
            }
        }

        /// <inheritdoc/>
        public override void Disable()
        {
            lock (this.InterfaceLock)
            {
                if (this._enabled)
                {
                    // The initialization check runs only when the manager is enabled. Disable on a
                    // manager that is not enabled is allowed and does nothing.
                    Fence.CheckCallerInitialized(this._isInitialized, nameof(Disable));
                    this.DisablePublication();
                    this._enabled = false;
                    this._isMaster = false;
                }
            }
        }

        /// <inheritdoc/>
        public override void UnregisterPublisher(AbstractPublisher publisher)
        {
            lock (this.InterfaceLock)
            {
                // A publisher that is removed is not disabled here. It keeps whatever publication
                // state it has.
                this.AllLocalCalviliaPublishers.Remove(publisher);
            }
        }

        /// <inheritdoc/>
        public override void RegisterPublisher(AbstractPublisher publisher)
        {
            lock (this.InterfaceLock)
            {
                this.AllLocalCalviliaPublishers.Add(publisher);
                // A publisher registered while this bus is master starts publishing at once.
                // Otherwise only its DDS entities are enabled, and publication waits for the next
                // EnablePublication.
                if (this._enabled && this.IsPublicationEnabled)
                {
                    publisher.Enable();
                    return;
                }

                publisher.DdsPublisher.Enable();
                publisher.DdsDataWriterUntyped.Enable();
            }
        }

        /// <inheritdoc/>
        public override void PerformTakeover()
        {
            lock (this.InterfaceLock)
            {
                Fence.CheckCallerInitialized(this._isInitialized, nameof(PerformTakeover));
                ILoggingTraceHandle takeoverCode = this.LoggingManager?.CalviliaFrameworkLoggingTraceHandler.Start(new List<KeyValuePair<string, string>>
                {
                    this.LogBusNetworkManagerNameProperty
                }, "{0}.{1}", this.LogMessagePrefix, nameof(PerformTakeover));

                // The check comes after the trace is started, and the throw skips the Stop call.
                if (!this._enabled)
                {
                    throw new InvalidOperationException("Cannot perform failover on a Failover and Failback manager that is not enabled");
                }

                this.Reason = FailoverFailbackElevationReasonKind.ManualTakeover;
                // The counter is one above the highest counter seen on any bus, known or lost. The
                // latest takeover then outranks every earlier one; if the highest seen is 7, this
                // bus claims 8.
                ulong counter = this.HighestElevationCounter + 1;
                // HighestElevationCounter is kept equal to our own claim, so the next local
                // elevation goes higher again.
                this.HighestElevationCounter = counter;
                this.ElevationCounter = counter;
                // The decision is made before the state is published, so peers see the IsMaster
                // that this bus actually acts on.
                this.UpdateIsMaster();
                this.PublishUpdatedState();
                this.OnFailoverPerformed();
                this.LoggingManager?.CalviliaFrameworkLoggingTraceHandler.Stop(takeoverCode);
            }
        }

        #region private methods
        /// <summary>
        /// This method is called when a matching participant is discovered by the underlying publisher/subscriber.
        /// Update the highest known stratum and elevation counter. Test the state against the incoming one
        /// and follow the new master if it has priority.
        /// Publish the updated state.
        /// </summary>
        /// <param name="sender">The object that invoked the event</param>
        /// <param name="args">The arguments describing the event</param>
        protected sealed override void LivelinessTopicHandlerOnMatchingParticipantDiscovered(
            object sender, MatchingParticipantChangedEventArgs args)
        {
            lock (this.InterfaceLock)
            {
                try
                {
                    ParticipantState participantState = args.NewState;

                    if (this.CheckModeCompatibility(participantState))
                    {
                        // Update highest known stratum number and highest elevation counter
                        this.UpdateHighestKnownStratum(participantState);
                        this.UpdateHighestElevationCounter(participantState);
                        // A peer with a lower stratum takes precedence unless this bus holds a
                        // manual takeover. If a manual takeover is involved, the checks below
                        // apply rule 1 instead.
                        if (participantState.FailoverStratum < this.Stratum && this.Reason != FailoverFailbackElevationReasonKind.ManualTakeover)
                        {
                            this.OnNewMasterFound();
                        }
                        else if (participantState.ElevationReason == FailoverFailbackElevationReasonKind.ManualTakeover)
                        {
                            if (this.Reason != FailoverFailbackElevationReasonKind.ManualTakeover)
                            {
                                this.OnNewMasterFound();
                            }
                            else if (this.ElevationCounter < participantState.ElevationCounter)
                            {
                                this.OnNewMasterFound();
                            }
                            else if (this.ElevationCounter == participantState.ElevationCounter && this.Stratum > participantState.FailoverStratum)
                            {
                                this.OnNewMasterFound();
                            }
                        }
                        // The state is published after any change, so the newcomer learns our
                        // counter and reason right away.
                        this.PublishUpdatedState();
                    }
                }
                catch (Exception publicationException)
                {
                    string message = string.Format(
                        CultureInfo.CurrentCulture,
                        "{0} An error occurred while treating notification of departure of a peer. Contact dev team if this occurs frequently. Error: {1}",
                        this.LogMessagePrefix, publicationException.Message);
                    this.LoggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(publicationException, message);
                    this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(message, publicationException));
                }
            }
        }

        /// <summary>
        /// This method is called when a matching publisher is updated.
        /// Update the highest known stratum and elevation counter. Check for failover/new master and take relevant action.
        /// Publish the updated state.
        /// </summary>
        /// <param name="sender">The object that invoked the event</param>
        /// <param name="args">The arguments describing the event</param>
        protected sealed override void LivelinessTopicHandlerOnMatchingParticipantUpdated(
            object sender, MatchingParticipantChangedEventArgs args)
        {
            lock (this.InterfaceLock)
            {
                try
                {
                    ParticipantState newState = args.NewState;
                    ParticipantState previousState = args.PreviousState;

                    if (this.CheckModeCompatibility(newState))
                    {
                        // Update highest known stratum number and highest elevation counter
                        this.UpdateHighestKnownStratum(newState);
                        this.UpdateHighestElevationCounter(newState);

                        // Deal with situation where there is more than one master, then choose the last one to take over.
                        if (this._isMaster
                            && newState.ElevationReason == FailoverFailbackElevationReasonKind.ManualTakeover)
                        {
                            if (this.Reason != FailoverFailbackElevationReasonKind.ManualTakeover)
                            {
                                this.OnNewMasterFound();
                            }
                            else if (this.ElevationCounter < newState.ElevationCounter)
                            {
                                this.OnNewMasterFound();
                            }
                            else if (this.ElevationCounter == newState.ElevationCounter && this.Stratum > newState.FailoverStratum)
                            {
                                this.OnNewMasterFound();
                            }
                        }
                        // Check if one of the other buses is a master that was in autofailover or automatic takeover mode
                        // and promote to a higher number so we replace any other buses that may be in promotion mode too.
                        else if (newState.IsMaster
                            && this.Stratum < newState.FailoverStratum
                            && (newState.ElevationReason == FailoverFailbackElevationReasonKind.Failover || newState.ElevationReason == FailoverFailbackElevationReasonKind.Takeover)
                            || previousState.IsMaster
                            && this.Stratum < previousState.FailoverStratum
                            && (previousState.ElevationReason == FailoverFailbackElevationReasonKind.Failover || previousState.ElevationReason == FailoverFailbackElevationReasonKind.Takeover))
                        {
                            // Takeover is available only if one of the other buses is already a master
                            this.Reason = FailoverFailbackElevationReasonKind.Takeover;
                            ulong counter = this.HighestElevationCounter + 1;
                            this.HighestElevationCounter = counter;
                            this.ElevationCounter = counter;
                            this.UpdateIsMaster();
                            // This publish is followed by another unconditional one, so a takeover
                            // publishes the state twice.
                            this.PublishUpdatedState();
                            this.OnFailoverPerformed();
                        }
                        this.PublishUpdatedState();
                    }
                }
                catch (Exception publicationException)
                {
                    string message = string.Format(
                        CultureInfo.CurrentCulture,
                        "{0} An error occurred while treating notification of departure of a peer. Contact dev team if this occurs frequently. Error: {1}",
                        this.LogMessagePrefix, publicationException.Message);
                    this.LoggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(publicationException, message);
                    this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(message, publicationException));
                }
            }
        }

        /// <summary>
        /// This method is called when a matching peer has gone. If it was a master, become a master.
        /// </summary>
        /// <param name="sender">The object that invoked the event</param>
        /// <param name="args">The arguments describing the event</param>
        protected sealed override void LivelinessTopicHandlerOnMatchingParticipantDeparted(
            object sender, MatchingParticipantChangedEventArgs args)
        {
            lock (this.InterfaceLock)
            {
                try
                {
                    ParticipantState previousState = args.PreviousState;
                    if (this.CheckModeCompatibility(previousState))
                    {
                        // Change local stratum to become master if the participant was the master.
                        if (previousState.IsMaster
                            && (this.LivelinessTopicHandler.ConnectedParticipants.Values.Count == 0
                                || this.LivelinessTopicHandler.ConnectedParticipants.Values.All(
                                    p => p.FailoverStratum > this.Stratum)))
                        {
                            this.Reason = FailoverFailbackElevationReasonKind.Failover;
                            // As with a takeover, the counter goes one above the highest seen, for
                            // example 4 to 5, so that this failover ranks above older elevations.
                            ulong counter = this.HighestElevationCounter + 1;
                            this.HighestElevationCounter = counter;
                            this.ElevationCounter = counter;
                            this.UpdateIsMaster();
                            this.PublishUpdatedState();
                            this.OnFailoverPerformed();
                        }
                    }
                }
                catch (Exception publicationException)
                {
                    string message = string.Format(
                        CultureInfo.CurrentCulture,
                        "{0} An error occurred while treating notification of departure of a peer. Contact dev team if this occurrs frequently. Error: {1}",
                        this.LogMessagePrefix, publicationException.Message);
                    this.LoggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(publicationException, message);
                    this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(message, publicationException));
                }
            }
        }

        /// <summary>
        /// This method loops through the publisher and enables them.
        /// </summary>
        private void EnablePublication()
        {
            lock (this.InterfaceLock)
            {
                if (!this._isPublicationEnabled)
                {
                    try
                    {
                        // Every publisher that needs the failover cache is locked before the cache
                        // is republished and unlocked only in the finally block, so no write from
                        // one of them can land between the republish and the enable. Enter and
                        // Exit both test needFailoverCache, so that flag must not change while
                        // this method runs or the lock counts will not match.
                        foreach (AbstractPublisher publisher in this.AllLocalCalviliaPublishers)
                        {
                            if (publisher.needFailoverCache)
                                Monitor.Enter(publisher.interfaceLock);
                        }
                        // Republish failover cache
                        _busNetworkManager.RepublishFailoverCache();

                        // Finally enable the publishers
                        foreach (AbstractPublisher publisher in this.AllLocalCalviliaPublishers)
                        {
                            publisher.Enable();
                        }

                        // The flag is set only once every publisher has been enabled. This makes a
                        // repeated EnablePublication call do nothing, and a call that failed part
                        // way can be retried.
                        this._isPublicationEnabled = true;
                    }
                    finally
                    {
                        // This runs even when RepublishFailoverCache or an Enable throws, and
                        // _isPublicationEnabled then stays false, so the next call to
                        // EnablePublication tries the whole sequence again.
                        foreach (AbstractPublisher publisher in this.AllLocalCalviliaPublishers)
                        {
                            if (publisher.needFailoverCache)
                                Monitor.Exit(publisher.interfaceLock);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This method loops through the publisher and disables them.
        /// </summary>
        private void DisablePublication()
        {
            lock (this.InterfaceLock)
            {
                if (this._isPublicationEnabled)
                {
                    foreach (AbstractPublisher publisher in this.AllLocalCalviliaPublishers)
                    {
                        publisher.Disable();
                    }

                    this._isPublicationEnabled = false;
                }
            }
        }
        /// <summary>
        /// FOR DEBUGGING ONLY - conditionally compiled on a build with the FOFBDEBUG DEFINE to any build to show when a fail over/ fail back or take over occurs and the status of other buses
        /// This methods displays the status of the participants a the moment of a master transition caused by a discovery or departure event.
        /// This allows a developer or setup representative to identify the buses and track the status at the moment problems occur in such cases as:
        /// A new master with a higher stratum has been discovered by a undefined competing bus
        /// A takeover is requested at the moment another bus performs an automatic fail over/ fail back
        /// </summary>
        [Conditional("FOFBDEBUG")]
        void ConditionalFoFbDebugLogStateAtTransition([CallerMemberName] string callerName = null)
        {
            // This is compiled only when FOFBDEBUG is defined. Otherwise the call and its argument
            // are removed.
            StringBuilder sb = new StringBuilder();
            sb.Append(this.LogMessagePrefix).Append(".").Append(callerName).Append(": State at transition: ");
            bool addedSomeState = false;
            foreach (ParticipantState connectedParticipant in this.LivelinessTopicHandler.ConnectedParticipants.Values)
            {
                sb.Append(connectedParticipant.BusNetworkManagerName).Append(" has stratum ").Append(connectedParticipant.FailoverStratum)
                    .Append(" and reason ").Append(connectedParticipant.ElevationReason).Append("; ");
                addedSomeState = true;
            }
            foreach (ParticipantState connectedParticipant in this.LivelinessTopicHandler.NotConnectedParticipants.Values)
            {
                sb.Append("Lost ").Append(connectedParticipant.BusNetworkManagerName).Append(" had stratum ").Append(connectedParticipant.FailoverStratum)
                    .Append(" and reason ").Append(connectedParticipant.ElevationReason).Append("; ");
                addedSomeState = true;
            }

            if (!addedSomeState)
            {
                sb.Append("No one matched.");
            }
            this.LoggingManager.CalviliaFrameworkLoggingTraceHandler.Message(sb.ToString());
        }
        #endregion

        private void ApplyTransitionFromOtherModes()
        {
            // The test reads the previous IsMaster from the local published state. A new master
            // has its reason set to Undefined but keeps its elevation counter, while the counter
            // in PerformTakeover and the other paths is reset. With no peers, UpdateIsMaster just
            // makes this bus master.
            if (this.LivelinessTopicHandler.ConnectedParticipants.Values.Count > 0)
            {
                bool wasMaster = this.LivelinessTopicHandler.LocalParticipantState.IsMaster;
                this.UpdateIsMaster();
                if (!wasMaster && this._isMaster)
                {
                    //we want to failover - ensures that a laggard with an unsynced history has take priority when they restart (time to restore is less planned)
                    this.Reason = FailoverFailbackElevationReasonKind.Undefined;
                    this.OnFailoverPerformed();
                }
            }
            else
            {
                this.UpdateIsMaster();
            }
        }
        private void OnNewMasterFound()
        {
            // Stepping down clears the reason and sets the counter to 0, so this bus no longer
            // claims any elevation. HighestElevationCounter is kept, and later claims still go
            // higher.
            this.Reason = FailoverFailbackElevationReasonKind.Undefined;
            this.ElevationCounter = 0;
            this.UpdateIsMaster();
            this.PublishUpdatedState();
            this.OnFailbackPerformed();
        }

        /// <summary>
        /// There are several rules that apply:
        ///     1) If a manual takeover is in progress on this bus and among other buses, then
        ///         the bus with the most recent takeover (highest elevation counter) has priority;
        ///         with equal elevation counters the lowest stratum prevails
        ///     2) If a manual takeover is in progress among other buses, then
        ///         a bus that has undefined elevation mode or automatic failover or takeover will become slave
        ///         and wait for the manual takeover to complete
        ///     3) When no manual takeover is in progress, then
        ///         the bus with the lowest stratum number becomes master
        /// </summary>
        private void UpdateIsMaster()
        {
            // Rule 1 is applied to connected participants only. Entries in
            // NotConnectedParticipants count toward HighestElevationCounter but never decide
            // mastership here.
            if (this.Reason == FailoverFailbackElevationReasonKind.ManualTakeover)
            {
                ParticipantState[] manualTakeoversInProgress =
                    this.LivelinessTopicHandler.ConnectedParticipants.Values
                        .Where(p => p.ElevationReason == FailoverFailbackElevationReasonKind.ManualTakeover).ToArray();
                // With no other manual takeover, or with every other counter at or below ours,
                // this bus stays a candidate. For example, local counter 5 against peers with 3
                // and 5 gives a candidate, and the peer with 5 then goes to the stratum tie-break.
                this._isMaster = !manualTakeoversInProgress.Any()
                    || manualTakeoversInProgress.All(p => p.ElevationCounter <= this.ElevationCounter);
                manualTakeoversInProgress = manualTakeoversInProgress.Where(p => p.ElevationCounter == this.ElevationCounter).ToArray();
                if (_isMaster && manualTakeoversInProgress.Length > 0)
                {
                    // With equal counters, the lower stratum wins. Local stratum 2 against a peer
                    // with stratum 1 at the same counter gives false.
                    this._isMaster =
                        manualTakeoversInProgress.All(p => p.FailoverStratum > this.Stratum); // Same manual takeover level, lowest stratum prevails
                }

            }
            else if (this.LivelinessTopicHandler.ConnectedParticipants.Values.Any(p => p.ElevationReason == FailoverFailbackElevationReasonKind.ManualTakeover)
            )
            {
                this._isMaster = false;
            }
            else
            {
                // Rule 3: All returns true for an empty set, so a bus with no connected peers
                // becomes master. A peer with the same stratum blocks both buses, because the
                // comparison is strict.
                this._isMaster = this.LivelinessTopicHandler.ConnectedParticipants.Values.All(
                    p => p.FailoverStratum > this.Stratum

                    );

            }

            // Every state change passes through here, so publication is turned on or off together
            // with _isMaster. EnablePublication and DisablePublication do nothing when the state
            // already matches.
            if (this._isMaster)
            {
                this.EnablePublication();
                return;
            }

            this.DisablePublication();
        }
    }
}
