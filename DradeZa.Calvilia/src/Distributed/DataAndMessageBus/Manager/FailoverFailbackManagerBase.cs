/*
 * Shared base for failover/failback managers, holding the state subclasses read and update:
 * stratum, mode, domain, known strata, elevation counters and local publishers. Initialize
 * attaches the three participant events of the liveliness topic handler, and DeInitialize detaches
 * them from that same handler, so Initialize must run first. Subclasses react to those events
 * using the helpers here: tracking the highest stratum and elevation counter, checking a peer's
 * mode, and publishing local state. The base also turns provider exceptions into
 * BusNetworkException with a DDS context and offers debug-only entry logging.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using Base.ExceptionHandling.Interface;
    using Base.Logging.Interface;
    using Exception;
    using Handler;
    using Interface;
    using Model;
    using Newtonsoft.Json;
    using Publisher;
    using Renlarex.Dds.Core;
    using Renlarex.Dds.Topics;
    using Subscriber;

    internal abstract class FailoverFailbackManagerBase : IFailoverFailbackManager
    {
        public abstract bool IsMaster { get; }
        public abstract bool IsPublicationEnabled { get; }

        public event EventHandler<EventArgs> FailoverPerformed;

        public event EventHandler<EventArgs> FailbackPerformed;

        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        protected string LogMessagePrefix { get; set; } = string.Empty;

        protected IList<AbstractPublisher> AllLocalCalviliaPublishers { get; } = new List<AbstractPublisher>();

        protected KeyValuePair<string, string> LogBusNetworkManagerNameProperty { get; private set; }

        protected object InterfaceLock { get; } = new object();

        protected ILoggingManager LoggingManager { get; private set; }

        protected IExceptionHandler ExceptionHandler { get; private set; }

        /// <summary>
        /// Starts at -1, and subclasses compare it with 0 to decide mastership.
        /// </summary>
        protected int Stratum { get; private set; } = -1;

        protected int InitialStrength { get; private set; }

        protected string BusNetworkManagerName { get; private set; }

        protected FailoverFailbackMode Mode { get; private set; }

        protected int DomainId { get; set; }

        /// <summary>
        /// Starting at -1 lets the first peer with stratum 0 or higher raise it through
        /// UpdateHighestKnownStratum.
        /// </summary>
        protected int HighestKnownStratum { get; set; } = -1;

        /// <summary>
        /// Starts at 0, and ManualFailoverManualFailbackManager treats any value of 0 or below as
        /// "no lower stratum known", writing -1 when it clears it.
        /// </summary>
        protected int LowerKnownStratum { get; set; }

        protected LivelinessTopicHandler LivelinessTopicHandler { get; set; }

        protected FailoverFailbackElevationReasonKind Reason { get; set; } = FailoverFailbackElevationReasonKind.BaseCounterReset;

        protected ulong ElevationCounter { get; set; }

        protected ulong HighestElevationCounter { get; set; }

        /// <summary>
        /// Each call adds the three handlers again, and LivelinessTopicHandler must be non-null,
        /// since it is dereferenced at once and later by DeInitialize and PublishUpdatedState.
        /// </summary>
        public virtual void Initialize(int domainId, LivelinessTopicHandler livelinessTopicHandler)
        {
            this.DomainId = domainId;
            this.LivelinessTopicHandler = livelinessTopicHandler;
            this.LivelinessTopicHandler.MatchingParticipantUpdated += this.LivelinessTopicHandlerOnMatchingParticipantUpdated;
            this.LivelinessTopicHandler.MatchingParticipantDiscovered += this.LivelinessTopicHandlerOnMatchingParticipantDiscovered;
            this.LivelinessTopicHandler.MatchingParticipantDeparted += this.LivelinessTopicHandlerOnMatchingParticipantDeparted;
        }

        /// <summary>
        /// Removal works only for the same handler instance given to Initialize. The local
        /// publisher list is emptied so a later Initialize starts with none registered.
        /// </summary>
        public virtual void DeInitialize()
        {
            this.LivelinessTopicHandler.MatchingParticipantUpdated -= this.LivelinessTopicHandlerOnMatchingParticipantUpdated;
            this.LivelinessTopicHandler.MatchingParticipantDiscovered -= this.LivelinessTopicHandlerOnMatchingParticipantDiscovered;
            this.LivelinessTopicHandler.MatchingParticipantDeparted -= this.LivelinessTopicHandlerOnMatchingParticipantDeparted;
            this.AllLocalCalviliaPublishers.Clear();
        }

        /// <summary>
        /// Virtual so a subclass can add work around raising the event, and with no subscriber
        /// nothing happens.
        /// </summary>
        protected virtual void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
        {
            this.BusNetworkErrorDetected?.Invoke(this, e);
        }

        protected void OnFailoverPerformed()
        {
            this.FailoverPerformed?.Invoke(this, EventArgs.Empty);
        }

        protected void OnFailbackPerformed()
        {
            this.FailbackPerformed?.Invoke(this, EventArgs.Empty);
        }

        protected abstract void LivelinessTopicHandlerOnMatchingParticipantUpdated(object sender, MatchingParticipantChangedEventArgs args);

        protected abstract void LivelinessTopicHandlerOnMatchingParticipantDiscovered(object sender, MatchingParticipantChangedEventArgs args);

        protected abstract void LivelinessTopicHandlerOnMatchingParticipantDeparted(object sender, MatchingParticipantChangedEventArgs args);

        public abstract void Enable();

        public abstract void Disable();

        public abstract void PerformTakeover();

        public abstract void RegisterPublisher(AbstractPublisher publisher);

        public abstract void UnregisterPublisher(AbstractPublisher publisher);

        /// <summary>
        /// Asks the liveliness handler to publish the current liveliness data so that peers see the
        /// local state.
        /// </summary>
        protected void PublishUpdatedState()
        {
            this.LivelinessTopicHandler.PublishUpdatedLivelinessTopicData();
        }

        /// <summary>
        /// Strictly greater, so an equal or lower stratum changes nothing: with the highest at -1,
        /// a peer at 2 sets it to 2, and a later peer at 1 leaves it at 2.
        /// </summary>
        protected void UpdateHighestKnownStratum(ParticipantState updatedParticipantInfo)
        {
            if (updatedParticipantInfo.Stratum > this.HighestKnownStratum)
            {
                this.HighestKnownStratum = updatedParticipantInfo.Stratum;
            }
        }

        /// <summary>
        /// Same rule as the stratum: only a larger counter from a peer replaces the stored highest
        /// value, so the value never decreases here.
        /// </summary>
        protected void UpdateHighestElevationCounter(ParticipantState updatedParticipantInfo)
        {
            if (updatedParticipantInfo.ElevationCounter > this.HighestElevationCounter)
            {
                this.HighestElevationCounter = updatedParticipantInfo.ElevationCounter;
            }
        }

        /// <summary>
        /// Runs the DDS action, and on success does nothing further. Any exception is passed to the
        /// exception handler's WrapAndRethrowAsGenericException together with the call info and
        /// topic as properties, a factory that builds a BusNetworkException whose message names the
        /// original exception type, and a DdsExceptionContext for the entity, manager name, domain
        /// and topic.
        /// </summary>
        protected void WrapAndRethrowDdsExceptions(
            string ddsCallInfo,
            Entity ddsEntity,
            string topic,
            Action ddsAction)
        {
            try
            {
                ddsAction.Invoke();
            }
            catch (Exception e)
            {
                var properties = new List<KeyValuePair<string, string>>
                                     {
                                         new KeyValuePair<string, string>(Constants.LogPropDdsCallInfo, ddsCallInfo),
                                         new KeyValuePair<string, string>(Constants.LogPropDdsTopic, topic),
                                     };

                this.ExceptionHandler.WrapAndRethrowAsGenericException(
                    e,
                    (exception, innerExceptionMessage) => new BusNetworkException(
                        $"Provider exception occured: {exception.GetType().FullName}, <b>Inner exception</b>: {innerExceptionMessage}",
                        exception),
                    this.GetType().Name,
                    properties,
                    new DdsExceptionContext(ddsEntity, this.BusNetworkManagerName, this.DomainId, topic));
            }
        }

        /// <summary>
        /// A peer is compatible when its mode is Forbidden or equals the local mode. For example,
        /// with a local Manual manager, a Forbidden or Manual peer returns true, while a peer in
        /// any other mode raises the error event, is logged and reported, and returns false.
        /// </summary>
        protected bool CheckModeCompatibility(ParticipantState participantState)
        {
            if ((participantState.Mode == FailoverFailbackMode.Forbidden) || (participantState.Mode == this.Mode))
            {
                return true;
            }

            // Subscribers to the error event are notified before the critical log entry and the
            // exception report are written.
            OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(participantState.BusNetworkManagerName));
            this.NotifyNotCompatibleModeOnNetwork(participantState);

            return false;
        }

        /// <summary>
        /// Builds one property set naming both managers and both modes. The same properties go to
        /// the critical log entry and, converted to pairs, to the reported
        /// IncompatibleBusNetworkManagersException, so both records carry the same details.
        /// </summary>
        protected void NotifyNotCompatibleModeOnNetwork(ParticipantState faultedParticipant)
        {
            var properties = new Dictionary<string, string>
                                 {
                                     {
                                         LoggingConstants.PropNameCategory, Constants.LogCategoryErrorIncompatiblePeer
                                     },
                                     {
                                         LoggingConstants.PropNameSource, Constants.LogSource
                                     },
                                     {
                                         LoggingConstants.PropNameOperator1,
                                         faultedParticipant.BusNetworkManagerName
                                     },
                                     {
                                         LoggingConstants.PropNameOperator2,
                                         this.BusNetworkManagerName
                                     },
                                     {
                                         LoggingConstants.PropNameMode1,
                                         faultedParticipant.Mode.ToString()
                                     },
                                     {
                                         LoggingConstants.PropNameMode2,
                                         this.Mode.ToString()
                                     },
                                 };

            this.LoggingManager.Log(
                LogLevel.Critical,
                Constants.LogEvIncompatibleMode,
                properties);

            this.ExceptionHandler.ReportGenericException(
                new IncompatibleBusNetworkManagersException(
                    $"Inconsistent mode among bus nodes: The local bus <b>{this.BusNetworkManagerName}</b> is configured with failover/failback mode <b>{this.Mode}</b> but the remote bus <b>{faultedParticipant.BusNetworkManagerName}</b> uses <b>{faultedParticipant.Mode}</b>",
                    1),
                this.GetType().FullName,
                properties.ConvertToListOfPairs());
        }

        /// <summary>
        /// Calls are dropped, including evaluation of their arguments, unless FOFBDEBUG is defined.
        /// The timestamp uses the invariant culture, and the thread id is padded to two digits.
        /// </summary>
        [Conditional("FOFBDEBUG")]
        [ExcludeFromCodeCoverage]
        protected void ConditionalFoFbDebugLogMessage(
            string message,
            [CallerMemberName] string callerName = null)
        {
            var owner = $"{nameof(FailoverFailbackManagerBase)}::{callerName}";
            Debug.WriteLine(
                $"[{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture)}][THREAD_ID:{Thread.CurrentThread.ManagedThreadId.ToString("00")}] {owner}: {message}");
        }

        /// <summary>
        /// Calls are dropped unless DEBUG is defined, and CallerMemberName supplies the calling
        /// method's name.
        /// </summary>
        [Conditional("DEBUG")]
        [ExcludeFromCodeCoverage]
        protected void ConditionalLogCallerEntry(
            IEnumerable<KeyValuePair<string, string>> additionalProperties,
            [CallerMemberName] string callerName = null)
        {
            this.ConditionalLogMethodEntry(callerName, additionalProperties);
        }

        [Conditional("DEBUG")]
        [ExcludeFromCodeCoverage]
        protected void ConditionalLogCallerEntry([CallerMemberName] string callerName = null)
        {
            this.ConditionalLogMethodEntry(callerName, null);
        }

        /// <summary>
        /// Not conditional itself, so a direct call logs in every build. A null property set logs
        /// no state, while an empty set serializes to "{}" and is appended as state. A duplicate
        /// key in the properties makes Dictionary.Add throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected void ConditionalLogMethodEntry(string methodName, IEnumerable<KeyValuePair<string, string>> additionalProperties)
        {
            var message = "<i>new call</i>";

            string stateJson;
            if (additionalProperties != null)
            {
                var propertiesDictionary = new Dictionary<string, string>();
                foreach (var keyValuePair in additionalProperties)
                {
                    propertiesDictionary.Add(keyValuePair.Key, keyValuePair.Value);
                }

                stateJson = JsonConvert.SerializeObject(propertiesDictionary);
            }
            else
            {
                stateJson = string.Empty;
            }

            // For domain 3 and method Enable with no state, the logged message is "#3
            // <Enter:Manager> Method <b>Enable</b> - <i>new call</i>".
            this.LoggingManager.Log(
                LogLevel.Debug,
                !string.IsNullOrWhiteSpace(stateJson)
                ? $"#{this.DomainId} <Enter:Manager> Method <b>{methodName}</b> - {message} with state {stateJson}"
                : $"#{this.DomainId} <Enter:Manager> Method <b>{methodName}</b> - {message}");
        }
    }
}
