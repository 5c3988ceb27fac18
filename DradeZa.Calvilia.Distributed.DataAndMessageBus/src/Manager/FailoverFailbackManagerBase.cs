using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using Renlarex.Dds.Core;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    /// <summary>
    /// This class aims to provide common implementation for all FoFb Manager type 
    ///  - FailoverFailback
    ///  - FailoverMultiFailback
    /// </summary>
    internal abstract class FailoverFailbackManagerBase : IFailoverFailbackManager
    {
        #region Fields


        /// <summary>
        /// Local Bus Network identification
        /// </summary>
        protected string BusNetworkManagerName { get; }

        /// <summary>
        /// Look and feel of log messages sent by this object (for the time being, use module/class name)
        /// </summary>
        protected string LogMessagePrefix { get; set; }

        /// <summary>
        /// Used as a key/value pair in trace messages to enable fast troubleshooting per Bus Network
        /// </summary>
        [SuppressMessage("SonarCube", "S1104:Fields should not have public accessibility", Justification = "It is a readonly field, no issue there.")]
        protected KeyValuePair<string, string> LogBusNetworkManagerNameProperty { get; }

        /// <summary>
        /// Lock Access to this object (to be used by public methods only)
        /// </summary>
        protected object InterfaceLock { get; }

        /// <summary>
        ///  Used for exception handling
        /// </summary>        
        protected IExceptionHandler ExceptionHandler { get; }

        /// <summary>
        ///  Local Logging Manager (to be used to generated Trace/debug/Error message)
        /// </summary>
        protected ILoggingManager LoggingManager { get; }
        #endregion

        #region Properties

        /// <summary>
        /// Set when Failback/Failover mode is activated
        /// </summary>
        [SuppressMessage("SonarCube", "S1104:Fields should not have public accessibility", Justification = "It is a readonly field, no issue there.")]
        public abstract bool IsMaster { get; }

        /// <summary>
        /// Request to enable/disable publisher depending of current computed state.
        /// </summary>
        [SuppressMessage("SonarCube", "S1104:Fields should not have public accessibility", Justification = "It is a readonly field, no issue there.")]
        public abstract bool IsPublicationEnabled { get; }

        /// <summary>
        ///  Reflects Bus Network Manager configured or attributed stratum or rank
        /// </summary>
        protected int Stratum { get; }

        /// <summary>
        /// Contains the configured initial strength for initialization only (or error cases)
        /// </summary>
        protected int InitialStrength { get; }

        /// <summary>
        /// Mode of Failover/Failback manager
        /// </summary>
        protected FailoverFailbackMode Mode { get; }

        /// <summary>
        /// get the different domain ID used by the participants 
        /// </summary>
        protected int DomainId { get; set; }

        /// <summary>
        /// Reflects Bus Network higher known stratum (useful to refresh strength)
        /// </summary>
        protected int HighestKnownStratum { get; set; }

        /// <summary>
        /// Reflects the lower known strautm (i.e. best known stratum)
        /// </summary>
        protected int LowerKnownStratum { get; set; }

        /// <summary>
        /// Local Participant topic
        /// </summary>        
        protected LivelinessTopicHandler LivelinessTopicHandler { get; set; }

        /// <summary>
        /// Reason why Local participant was elevated in the past
        /// </summary>
        protected FailoverFailbackElevationReasonKind Reason { get; set; }

        /// <summary>
        /// Local Participant elevation counter
        /// </summary>
        protected ulong ElevationCounter { get; set; }

        /// <summary>
        /// Local knowledge of highest elevation counter
        /// </summary>
        protected ulong HighestElevationCounter { get; set; }

        /// <summary>
        /// Consolidated list of all Calvilia Publisher registered
        /// * Local Publishers (i.e. application sending message)
        /// * Failover Failback Manager Publisher
        /// </summary>
        protected IList<AbstractPublisher> AllLocalCalviliaPublishers { get; }

        #endregion

        #region Events

        /// <summary>
        /// Indicate that local Participant was elected (i.e. is now in charge of participating to the bus duty)
        /// </summary>
        public event EventHandler<EventArgs> FailoverPerformed;

        /// <summary>
        ///  Indicate that local Participant lost the master role it needs to stop/disable all publisher
        /// </summary>
        public event EventHandler<EventArgs> FailbackPerformed;
        /// <summary>
        /// event which signals that the local bus is over laod and can cause unpredictable behavior 
        /// </summary>
        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;
        #endregion

        /// <summary>
        /// Class constructor which sets several common attributes.
        /// </summary>
        /// <param name="stratum">starum value that shall be used by the current bus</param>
        /// <param name="busNetworkManagerName">corresponds to the local publisher BusNetworkName </param>
        protected FailoverFailbackManagerBase(IExceptionHandler exceptionHandler, ILoggingManager loggingManager, int stratum, string busNetworkManagerName, FailoverFailbackMode mode)
        {
            // The key/value pair is built once and reused in every trace message so logs can be
            // filtered per bus network manager.
            LogBusNetworkManagerNameProperty = new KeyValuePair<string, string>("ManagerName", busNetworkManagerName);
            InterfaceLock = new object();
            Mode = mode;
            ExceptionHandler = exceptionHandler;
            LoggingManager = loggingManager;
            BusNetworkManagerName = busNetworkManagerName;
            Stratum = stratum;
            // Both the highest and the lower known stratum start at the local rank, so with no
            // peer seen yet the local participant is the only reference on either side.
            HighestKnownStratum = stratum;
            LowerKnownStratum = stratum;
            // Starts empty; filling it is left to the derived RegisterPublisher implementations.
            AllLocalCalviliaPublishers = new List<AbstractPublisher>();
        }

        #region Public methods

        /// <summary>
        /// activates the failover failback mechanism to decide when to trigger the publisher.
        /// event handler will indicate when publisher need to be started
        /// </summary>
        public virtual void Initialize(int domainId, LivelinessTopicHandler livelinessTopicHandler)
        {
            // Initialize must run before any publish, log or DeInitialize call, since those
            // dereference this handler without a null check.
            LivelinessTopicHandler = livelinessTopicHandler;
            // Handlers are attached only after the liveliness handler is stored, so a callback
            // arriving right away already sees a valid handler.
            LivelinessTopicHandler.MatchingParticipantDeparted += LivelinessTopicHandlerOnMatchingParticipantDeparted;
            LivelinessTopicHandler.MatchingParticipantDiscovered += LivelinessTopicHandlerOnMatchingParticipantDiscovered;
            LivelinessTopicHandler.MatchingParticipantUpdated += LivelinessTopicHandlerOnMatchingParticipantUpdated;
        }

        /// <summary>
        /// de-initializes the failover failback mechanism.
        /// </summary>
        public virtual void DeInitialize()
        {
            // Detaches exactly the three handlers attached in Initialize; calling this before
            // Initialize fails on the null handler.
            LivelinessTopicHandler.MatchingParticipantDeparted -= LivelinessTopicHandlerOnMatchingParticipantDeparted;
            LivelinessTopicHandler.MatchingParticipantDiscovered -= LivelinessTopicHandlerOnMatchingParticipantDiscovered;
            LivelinessTopicHandler.MatchingParticipantUpdated -= LivelinessTopicHandlerOnMatchingParticipantUpdated;
        }

        /// <summary>
        /// Enables the failover failback manager.
        /// </summary>
        public abstract void Enable();

        /// <summary>
        /// Disables the failover failback manager.
        /// </summary>
        public abstract void Disable();

        /// <summary>
        /// Requests the local participant to take over the master role.
        /// </summary>
        public abstract void PerformTakeover();

        /// <summary>
        /// Registers a local publisher to be driven by the failover failback manager.
        /// </summary>
        public abstract void RegisterPublisher(AbstractPublisher publisher);

        /// <summary>
        /// Unregisters a local publisher from the failover failback manager.
        /// </summary>
        public abstract void UnregisterPublisher(AbstractPublisher publisher);

        #endregion

        #region Event Handler

        /// <summary>
        /// Called when a matching remote participant publishes an updated state.
        /// </summary>
        protected abstract void LivelinessTopicHandlerOnMatchingParticipantUpdated(object sender, MatchingParticipantChangedEventArgs args);

        /// <summary>
        /// Called when a matching remote participant is discovered.
        /// </summary>
        protected abstract void LivelinessTopicHandlerOnMatchingParticipantDiscovered(object sender, MatchingParticipantChangedEventArgs args);

        /// <summary>
        /// Called when a matching remote participant departed.
        /// </summary>
        protected abstract void LivelinessTopicHandlerOnMatchingParticipantDeparted(object sender, MatchingParticipantChangedEventArgs args);

        /// <summary>
        /// Call when local participant was elected 
        /// HighestElevationCounter should have been updated if needed prior to calling this method
        /// </summary>
        protected void OnFailoverPerformed()
        {
            // The logged counters come from the published local state, not from the fields, so
            // they reflect the last PublishUpdatedState call; only HighestElevationCounter is
            // taken from this manager.
            LoggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>> { LogBusNetworkManagerNameProperty }, "{0}.{1} Participant State: IsMaster={2}, ElevationReason={3}, ElevationCounter={4}, HighestElevationCounter={5}, HighestKnownStratum={6}", LogMessagePrefix, nameof(OnFailoverPerformed), LivelinessTopicHandler.LocalParticipantState.IsMaster, LivelinessTopicHandler.LocalParticipantState.ElevationReason, LivelinessTopicHandler.LocalParticipantState.ElevationCounter, HighestElevationCounter, LivelinessTopicHandler.LocalParticipantState.HighestKnownStratum);
            // Subscribers are invoked on the calling thread, after the trace, so the log entry
            // always precedes any publisher start done by the handlers.
            FailoverPerformed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        ///  call when local participant need to go back into hibernation mode
        /// </summary>
        protected void OnFailbackPerformed()
        {
            LoggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>> { LogBusNetworkManagerNameProperty }, "{0}.{1} Participant State: IsMaster={2}, ElevationReason={3}, ElevationCounter={4}, HighestElevationCounter={5}, HighestKnownStratum={6}", LogMessagePrefix, nameof(OnFailbackPerformed), LivelinessTopicHandler.LocalParticipantState.IsMaster, LivelinessTopicHandler.LocalParticipantState.ElevationReason, LivelinessTopicHandler.LocalParticipantState.ElevationCounter, HighestElevationCounter, LivelinessTopicHandler.LocalParticipantState.HighestKnownStratum);
            // Raised after the trace line; handlers are expected to stop the publishers once the
            // master role is lost.
            FailbackPerformed?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Call to indicate that the current bus network is in a unstable situation
        /// </summary>
        protected virtual void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
        {
            BusNetworkErrorDetected?.Invoke(this, e);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Publish local participant state and last computed elevation reason.
        /// Shall be called all time either failover/failback are perfomed (know as only time were elevation reason is update by code)
        /// </summary>
        protected void PublishUpdatedState()
        {
            // Every field of the local state is refreshed from this manager before publishing, so
            // peers always see the mode, rank, counters and mastership as one consistent snapshot;
            // publishing before these assignments would send the previous values.
            LivelinessTopicHandler.LocalParticipantState.ElevationReason = Reason;
            LivelinessTopicHandler.LocalParticipantState.FailoverFailbackMode = Mode;
            // IsMaster is read from the derived class at publish time, so the mastership change
            // must already be applied before this method is called, otherwise peers receive the
            // old role.
            LivelinessTopicHandler.LocalParticipantState.IsMaster = IsMaster;
            LivelinessTopicHandler.LocalParticipantState.HighestKnownStratum = HighestKnownStratum;
            LivelinessTopicHandler.LocalParticipantState.ElevationCounter = ElevationCounter;
            LivelinessTopicHandler.PublishUpdatedLivelinessTopicData();
        }

        /// <summary>
        /// Update the Highest knowm stratum with the new coming participant information 
        /// </summary>
        protected void UpdateHighestKnownStratum(ParticipantState updatedParticipantInfo)
        {
            // Only ever grows: a peer reporting a lower value leaves it unchanged. For example,
            // with 2 known locally and a peer reporting 5, the result is 5; a later peer reporting
            // 3 keeps 5.
            HighestKnownStratum = Math.Max(HighestKnownStratum, updatedParticipantInfo.HighestKnownStratum);
        }

        /// <summary>
        /// Update the HighestElevationCounter with the new coming participant info
        /// </summary>
        protected void UpdateHighestElevationCounter(ParticipantState updatedParticipantInfo)
        {
            // Same monotonic rule as the stratum: the highest elevation counter never decreases
            // here, even when the peer holding it departs. For example, local 4 and peer 7 give 7;
            // a later peer with 6 keeps 7.
            HighestElevationCounter = Math.Max(HighestElevationCounter, updatedParticipantInfo.ElevationCounter);
        }

        /// <summary>
        /// Routes any DDS call through the exception handler, adding the manager name and domain ID
        /// so a failure can be traced to this bus network.
        /// </summary>
        protected void WrapAndRethrowDdsExceptions(string ddsCallInfo, Entity ddsEntity, string topic, Action ddsAction)
        {
            ExceptionHandler.WrapAndRethrowDdsExceptions(ddsCallInfo, BusNetworkManagerName, DomainId, ddsEntity, topic, ddsAction);
        }


        /// <summary>
        /// Call to check if remote peer has same mode as local participant.
        /// Notify error on network is talk with other mode.
        /// 
        /// Published data received from remote peer will was be ignored in all case
        /// </summary>
        protected bool CheckModeCompatibility(ParticipantState participantState)
        {
            // A peer in another redundancy mode is reported as a bus network error and the caller
            // gets false, so its state should not feed the stratum or elevation counters; equal
            // modes return true with no side effect.
            if (participantState.FailoverFailbackMode != Mode)
            {
                NotifyNotCompatibleModeOnNetwork(participantState);
                return false;
            }
            return true;
        }

        /// <summary>
        /// notify a Remote peer which has not the same Failover/Failback mode as local participant.
        ///  This is an abnormal situation which can lead to several issues
        /// </summary>
        protected void NotifyNotCompatibleModeOnNetwork(ParticipantState faultedParticipant)
        {
            // Formatted with the current culture; the same text is written as an application error
            // and carried by the bus network error event.
            string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: Participant {1} is in a different Failover Failback Mode ({2}) than Local participant {3} mode {4}. Inventory notification will be ignored by the local Failover Failback Manager. Bus Network might be unstable.",
                                           LogMessagePrefix,
                                           faultedParticipant.BusNetworkManagerName,
                                           faultedParticipant.FailoverFailbackMode,
                                           BusNetworkManagerName,
                                           Mode);
            LoggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(message);
            // Raised on every incompatible state received, so a peer that stays in another mode
            // triggers the event repeatedly.
            OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(message));
        }

        #endregion

        #region Logging
        /// <summary>
        /// Trace (best case) message taking into account if manager is enabled (current FailtoverMode is other that 'disable')
        /// Log message build using pattern
        /// [Message Prefix]-[Calling method name] - [Message]
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Conditional("FOFBDEBUG")]
        protected void ConditionalFoFbDebugLogMessage(string message, [CallerMemberName] string callerName = null)
        {
            // The whole call, including its arguments, is removed unless FOFBDEBUG is defined when
            // the caller is compiled.
            LoggingManager?.CalviliaFrameworkLoggingTraceHandler.Message("{0}.{1}: {2}", LogMessagePrefix, callerName, message);
        }

        /// <summary>
        /// Log caller method name.
        /// Method name is extracted from [CallerMemberName] attribute defined in the concret method
        /// </summary>
        /// <param name="additionalProperties">possible additional key/value pair to be added in the Trace message (example: Failover Failback Enable/Disable state)</param>
        /// <param name="callerName">Caller method name</param>
        [ExcludeFromCodeCoverage]
        [Conditional("DEBUG")]
        protected void ConditionalLogCallerEntry(IEnumerable<KeyValuePair<string, string>> additionalProperties, [CallerMemberName] string callerName = null)
        {
            // Compiled out unless DEBUG is defined in the calling build, so no list is allocated
            // in release builds.
            ConditionalLogMethodEntry(callerName, additionalProperties);
        }

        /// <summary>
        /// Overload with no extra properties; passes an empty sequence so the shared method can
        /// enumerate it without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Conditional("DEBUG")]
        protected void ConditionalLogCallerEntry([CallerMemberName] string callerName = null)
        {
            ConditionalLogMethodEntry(callerName, Enumerable.Empty<KeyValuePair<string, string>>());
        }

        [ExcludeFromCodeCoverage]
        protected void ConditionalLogMethodEntry(string methodName, IEnumerable<KeyValuePair<string, string>> additionalProperties)
        {
            // The manager name is always the first property, ahead of any caller-supplied pairs.
            var properties = new List<KeyValuePair<string, string>>
            {
                LogBusNetworkManagerNameProperty
            };

            // additionalProperties must not be null; the foreach enumerates it unconditionally.
            foreach (var pair in additionalProperties)
            {
                properties.Add(pair);
            }

            // Unlike the failover and failback traces, a missing logging manager is tolerated
            // here.
            LoggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(properties, "{0}.{1}", LogMessagePrefix, methodName);
        }
        #endregion
    }
}
