/*
 * Tracks which other bus network managers on the same role's topics are alive and what state they
 * announce, and announces the local manager's own state, over two keyed-string DDS topics whose
 * names are built from the role name. Initialize creates both topics with their publishers,
 * subscribers, writers and readers. Enable starts a heartbeat timer that keeps writing an empty
 * sample on the liveliness topic, while the info topic carries the local ParticipantState as JSON,
 * written when it changes and re-sent every second. A background wait-set thread reacts to
 * liveliness loss, and a data listener handles info samples; both update the connected and
 * not-connected dictionaries under _interfaceLock and raise the discovered, updated and departed
 * events only while enabled. Calls are expected in the order Initialize, Enable, then Disable or
 * DeInitialize, with Dispose tearing everything down.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;

using Newtonsoft.Json;

using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using Renlarex.Types.Builtin;

using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Base.Utility.Extension;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

using Timer = System.Timers.Timer;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler
{
    using Publisher = Renlarex.Dds.Publication.Publisher;

    internal sealed class LivelinessTopicHandler : IDisposable
    {
        /// <summary>
        /// The role name fills the placeholder, so only managers built with the same role name
        /// share a topic; for example, role "Primary" gives "CalviliaLiveliness-Primary".
        /// </summary>
        internal const string CALVILIA_LIVELINESS_TOPIC_FORMAT = "CalviliaLiveliness-{0}";
        private const string CALVILIA_LIVELINESS_INFO_TOPIC_FORMAT = "CalviliaLivelinessInfo-{0}";
        /// <summary>
        /// Passed to System.Timers.Timer, which takes milliseconds, so the info state is re-sent at
        /// most once per second.
        /// </summary>
        private const int LIVELINESS_INFO_REPUBLICATION_INTERVAL = 1000;
        private static readonly string _logMessagePrefix = $"{typeof(LivelinessTopicHandler).Namespace}: {nameof(LivelinessTopicHandler)}";

        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;
        public event EventHandler<MatchingParticipantChangedEventArgs> MatchingParticipantUpdated;
        public event EventHandler<MatchingParticipantChangedEventArgs> MatchingParticipantDiscovered;
        public event EventHandler<MatchingParticipantChangedEventArgs> MatchingParticipantDeparted;

        /// <summary>
        /// Keyed by the DDS instance handle of a remote participant's info sample. An entry moves
        /// to NotConnectedParticipants when that participant disconnects or is lost, and it moves
        /// back when the participant reconnects.
        /// </summary>
        public ConcurrentDictionary<InstanceHandle, ParticipantState> ConnectedParticipants { get; } =
            new ConcurrentDictionary<InstanceHandle, ParticipantState>();

        /// <summary>
        /// Holds the last known state of departed participants, with ConnectionStatus set to
        /// Disconnected or Lost. ReceivedConnectedStatus uses these entries as the "previous" state
        /// when a participant comes back.
        /// </summary>
        public ConcurrentDictionary<InstanceHandle, ParticipantState> NotConnectedParticipants { get; } =
            new ConcurrentDictionary<InstanceHandle, ParticipantState>();

        /// <summary>
        /// Maps a failover stratum to the handle that most recently announced Connected for it. A
        /// participant that returns under a new instance handle can then be paired with the state
        /// left behind by its old handle.
        /// </summary>
        private readonly ConcurrentDictionary<int, InstanceHandle> _lastKnownMatchedHandle = new ConcurrentDictionary<int, InstanceHandle>();
        private readonly string _livelinessTopicName;
        private readonly string _livelinessInfoTopicName;
        private readonly object _interfaceLock;
        private readonly object _publicationLock;
        private readonly string _busNetworkManagerName;
        private readonly ILoggingManager _loggingManager;
        private readonly IExceptionHandler _exceptionHandler;
        private readonly KeyValuePair<string, string> _logBusNetworkManagerNameProperty;
        private readonly Timer _livelinessInfoRepublicationTimer;
        private readonly string _busNetworkManagerRoleName;
        private ReaderWriterLockSlim _rwLock;
        private bool _enabled;
        private bool _isInitialized;
        private bool _isDisposed;
        private DomainParticipant _participant;
        private int _domainId;
        private Topic<KeyedStringTopicType> _topicInfo;
        private Renlarex.Dds.Subscription.Subscriber _subscriberInfo;
        private DataReader<KeyedStringTopicType> _readerInfo;
        private Publisher _publisherInfo;
        private DataWriter<KeyedStringTopicType> _writerInfo;
        private Topic<KeyedStringTopicType> _topicLiveliness;
        private Renlarex.Dds.Subscription.Subscriber _subscriberLiveliness;
        private DataReader<KeyedStringTopicType> _readerLiveliness;
        private Publisher _publisherLiveliness;
        private DataWriter<KeyedStringTopicType> _writerLiveliness;
        private WaitSet _waitSet;
        private Thread _thread;
        private GuardCondition _cancelCondition;
        private StatusCondition _statusCondition;
        private GenericWaitSetDataListener<KeyedStringTopicType> _livelinessInfoListener;
        /// <summary>
        /// Handles of this handler's own registered instances. OnLivelinessTopicDataUpdatedAction
        /// compares incoming samples against them, so the local manager is never counted as a
        /// remote peer.
        /// </summary>
        private InstanceHandle _livelinessHandle;
        private InstanceHandle _stateInfoHandle;
        private KeyedStringTopicType _livelinessTopicSample;
        /// <summary>
        /// Reused for every info publication. The key stays fixed to the local participant and only
        /// Value is overwritten with fresh JSON.
        /// </summary>
        private KeyedStringTopicType _lastLivelinessInfoTopicSample;
        /// <summary>
        /// Cleared by DeInitialize so that the next publication after a re-initialize registers the
        /// info instance again on the new writer.
        /// </summary>
        private bool _firstPublicationSent;
        /// <summary>
        /// Copy of the state as last published. PublishUpdatedLivelinessTopicData compares against
        /// it to skip writes when nothing changed.
        /// </summary>
        private ParticipantState _localParticipantStateCache;
        private AbstractQosProfile _profileInfo;
        private AbstractQosProfile _profileLiveliness;
        private HighResolutionTimer _livelinessRepublicationTimer;
        /// <summary>
        /// Heartbeat period in milliseconds, derived in Initialize from the writer's liveliness
        /// lease.
        /// </summary>
        private int _livelinessRepublicationInterval;

        /// <summary>
        /// Callers change fields on this object and then call PublishUpdatedLivelinessTopicData to
        /// announce the change.
        /// </summary>
        public ParticipantState LocalParticipantState { get; private set; }

        /// <summary>
        /// Only prepares topic names, locks and the stopped info republication timer. No DDS entity
        /// exists until Initialize runs.
        /// </summary>
        public LivelinessTopicHandler(
            IExceptionHandler exceptionHandler,
            ILoggingManager loggingManager,
            string busNetworkManagerName,
            string busNetworkManagerRoleName)
        {
            _logBusNetworkManagerNameProperty = new KeyValuePair<string, string>("ManagerName", busNetworkManagerName);
            _livelinessInfoRepublicationTimer = new Timer(LIVELINESS_INFO_REPUBLICATION_INTERVAL);
            _livelinessInfoRepublicationTimer.Elapsed += LivelinessInfoRepublicationTimerOnElapsed;
            _rwLock = new ReaderWriterLockSlim();
            _interfaceLock = new object();
            _publicationLock = new object();
            _loggingManager = loggingManager;
            _busNetworkManagerName = busNetworkManagerName;
            _busNetworkManagerRoleName = busNetworkManagerRoleName;
            _livelinessTopicName = string.Format(CultureInfo.InvariantCulture, CALVILIA_LIVELINESS_TOPIC_FORMAT, busNetworkManagerRoleName);
            _livelinessInfoTopicName = string.Format(CultureInfo.InvariantCulture, CALVILIA_LIVELINESS_INFO_TOPIC_FORMAT, busNetworkManagerRoleName);
            _exceptionHandler = exceptionHandler;
        }

        public int GetMatchedPeersCount()
        {
            // Counts only peers currently connected; departed peers kept in
            // NotConnectedParticipants are excluded.
            return ConnectedParticipants.Count;
        }

        public void Initialize(
            DomainParticipant domainParticipant,
            AbstractQosProfile profileLiveliness,
            AbstractQosProfile profileLivelinessInfo,
            int failoverStratum,
            IEnumerable<string> partitions)
        {
            lock (_interfaceLock)
            {
                Fence.CheckCallerNotDisposed(_isDisposed, nameof(LivelinessTopicHandler), nameof(Initialize));
                // A second call while initialized is ignored, even if it passes different
                // profiles, stratum or partitions; DeInitialize must run first.
                if (!_isInitialized)
                {
                    _profileInfo = profileLivelinessInfo;
                    _profileLiveliness = profileLiveliness;
                    _participant = domainParticipant;
                    _domainId = domainParticipant.DomainId;
                    // The key comes from the local participant's instance handle, so each manager
                    // writes its own keyed instance on both topics.
                    var sanitizedKey = HandleRepresentationTools.SanitizeHandleString(domainParticipant.InstanceHandle.ToString());

                    _lastLivelinessInfoTopicSample = new KeyedStringTopicType { Key = sanitizedKey, Value = string.Empty };
                    LocalParticipantState = new ParticipantState
                    {
                        BusNetworkManagerName = _busNetworkManagerName,
                        BusNetworkManagerRoleName = _busNetworkManagerRoleName,
                        FailoverStratum = failoverStratum,
                        ConnectionStatus = ConnectionStatus.Disconnected
                    };
                    // The cache starts equal to the initial state, so the first
                    // PublishUpdatedLivelinessTopicData writes nothing until some field differs.
                    _localParticipantStateCache = new ParticipantState(LocalParticipantState);
                    var dataWriterQos = profileLiveliness.GetDataWriterQos(_livelinessTopicName);
                    // The lease is converted to nanoseconds; for example, a lease of 2 s and 0 ns
                    // gives 2,000,000,000.
                    var leaseDurationNano = dataWriterQos.Liveliness.LeaseDuration.Seconds * (long)Math.Pow(10, 9) + dataWriterQos.Liveliness.LeaseDuration.Nanoseconds;
                    // One extra slot is added so that the writer asserts more often than the QoS
                    // asks; with 3 assertions per lease this gives 4.
                    var republicationPerLease = dataWriterQos.Liveliness.AssertionsPerLeaseDuration + 1;
                    // Nanoseconds are divided by 10^6 to get milliseconds, then by the slot count:
                    // 2,000,000,000 / 1,000,000 / 4 = 500 ms between heartbeats.
                    _livelinessRepublicationInterval = (int)(leaseDurationNano / (int)(Math.Pow(10, 6)) / republicationPerLease);
                    // The liveliness topic is built first. Its reader setup also starts the
                    // wait-set thread; the info topic and its listener follow.
                    InitializeLivelinessTopic(profileLiveliness, partitions);
                    InitializeLivelinessInfoTopic(profileLivelinessInfo, partitions);
                    _isInitialized = true;
                }
            }
        }

        public void Enable()
        {
            lock (_interfaceLock)
            {
                Fence.CheckCallerNotDisposed(_isDisposed, nameof(LivelinessTopicHandler), nameof(Enable));
                Fence.CheckCallerInitialized(_isInitialized, nameof(Enable));

                // Repeated Enable calls are no-ops, so the heartbeat timer is never created twice
                // while enabled.
                if (_enabled)
                {
                    return;
                }
                try
                {
                    // Wait for historical data to ensure starting FoFb in the correct mode.
                    var timeout = Omg.Dds.Core.Duration.FromSeconds(1);
                    // Gives up to one second for other managers' stored info samples to arrive.
                    // Because _enabled is still false, any samples handled now fill the
                    // dictionaries without raising events.
                    _readerInfo.WaitForHistoricalData(ref timeout);
                }
                catch (TimeoutException)
                {
                    // Ignore
                }

                // A new heartbeat timer is made on every Enable, using the interval computed in
                // Initialize.
                _livelinessRepublicationTimer = new HighResolutionTimer(_livelinessRepublicationInterval);
                _livelinessRepublicationTimer.Elapsed += LivelinessRepublicationTimerOnElapsed;

                // The state is marked Connected before any publication, so the first info sample
                // other managers see says Connected.
                LocalParticipantState.ConnectionStatus = ConnectionStatus.Connected;
                if (LocalParticipantState.FailoverFailbackMode != FailoverFailbackMode.Undefined)
                {
                    // If we already have a mode, publish RENLAREX litveliness info too. If it would be published without any mode, matching other gateways might pick up an incorrect mode,
                    // which in worst case would result in multiple masters
                    PublishUpdatedLivelinessTopicData();
                }

                // Set before the heartbeat timer starts, so that
                // LivelinessRepublicationTimerOnElapsed does not return early on its first tick.
                _enabled = true;
                _livelinessRepublicationTimer.Start();
            }
        }

        /// <summary>
        /// Runs on the high-resolution timer's thread without taking _interfaceLock; it only checks
        /// the two flags before writing a heartbeat.
        /// </summary>
        private void LivelinessRepublicationTimerOnElapsed(object sender, HighResolutionTimerElapsedEventArgs e)
        {
            if (!_enabled || !_isInitialized)
            {
                return;
            }

            DoPublishLivelinessTopicData();
        }

        public void DeInitialize()
        {
            lock (_interfaceLock)
            {
                Fence.CheckCallerNotDisposed(_isDisposed, nameof(LivelinessTopicHandler), nameof(DeInitialize));

                // Calling DeInitialize before Initialize, or twice, does nothing.
                if (!_isInitialized)
                {
                    return;
                }


                // Disable info republication
                _livelinessInfoRepublicationTimer.Enabled = false;

                if (_livelinessInfoListener != null)
                {
                    _livelinessInfoListener.BusNetworkErrorDetected -= LivelinessInfoListenerOnBusNetworkErrorDetected;
                    // The listener is released before its reader is deleted further down.
                    _livelinessInfoListener.Dispose();
                    _livelinessInfoListener = null;
                }

                // Raising the guard condition wakes the wait-set thread, which resets the
                // condition and exits its loop.
                _cancelCondition.TriggerValue = true;
                // Waits at most 500 ms for the thread to finish; teardown continues after that
                // even if the thread is still running.
                _thread.Join(500);
                _waitSet.DetachCondition(_cancelCondition);
                _waitSet.DetachCondition(_statusCondition);


                // Send state info for generation of "Disconnected" state
                if (_enabled)
                {
                    // _enabled is still true here, so this write really goes out. Disposing the
                    // instance afterwards lets peers see it as NotAliveDisposed, which
                    // TreatSampleDeleted turns into a Disconnected departure.
                    LocalParticipantState.ConnectionStatus = ConnectionStatus.Disconnected;
                    DoPublishLivelinessInfoTopicData();
                    _writerInfo.DisposeInstance(ref _stateInfoHandle);
                    _stateInfoHandle = InstanceHandle.Nil;
                    _livelinessRepublicationTimer.Stop(true);
                }

                // Cleared before entities are deleted, so any timer tick that still fires returns
                // without touching a deleted writer.
                _enabled = false;

                // Contained readers and writers are deleted before their publisher or subscriber,
                // and those before the topic. DDS refuses to delete a publisher, subscriber or
                // topic that still has readers or writers attached.
                WrapAndRethrowDdsExceptions(
                    "delete_contained_entities",
                    _publisherInfo,
                    _livelinessInfoTopicName,
                    () => _publisherInfo.DisposeContainedEntities());

                _writerInfo = null;

                WrapAndRethrowDdsExceptions(
                    "delete_contained_entities",
                    _subscriberInfo,
                    _livelinessInfoTopicName,
                    () => _subscriberInfo.DisposeContainedEntities());

                _readerInfo = null;

                WrapAndRethrowDdsExceptions(
                    "delete",
                    _subscriberInfo,
                    _livelinessInfoTopicName,
                    () => _subscriberInfo.Dispose());

                _subscriberInfo = null;

                WrapAndRethrowDdsExceptions(
                    "delete",
                    _publisherInfo,
                    _livelinessInfoTopicName,
                    () => _publisherInfo.Dispose());

                _publisherInfo = null;

                WrapAndRethrowDdsExceptions(
                    "delete",
                    _topicInfo,
                    _livelinessInfoTopicName,
                    () => _topicInfo.Dispose());

                _topicInfo = null;

                WrapAndRethrowDdsExceptions(
                    "delete_contained_entities",
                    _publisherLiveliness,
                    _livelinessTopicName,
                    () => _publisherLiveliness.DisposeContainedEntities());

                _writerLiveliness = null;

                WrapAndRethrowDdsExceptions(
                    "delete_contained_entities",
                    _subscriberLiveliness,
                    _livelinessTopicName,
                    () => _subscriberLiveliness.DisposeContainedEntities());

                _readerLiveliness = null;

                WrapAndRethrowDdsExceptions(
                    "delete",
                    _subscriberLiveliness,
                    _livelinessTopicName,
                    () => _subscriberLiveliness.Dispose());

                _subscriberLiveliness = null;

                WrapAndRethrowDdsExceptions(
                    "delete",
                    _publisherLiveliness,
                    _livelinessTopicName,
                    () => _publisherLiveliness.Dispose());

                _publisherLiveliness = null;

                WrapAndRethrowDdsExceptions(
                    "delete",
                    _topicLiveliness,
                    _livelinessTopicName,
                    (() => _topicLiveliness.Dispose()));

                _topicLiveliness = null;

                // These resets let a later Initialize build everything anew. A null sample also
                // makes DoPublishLivelinessTopicData register the heartbeat instance again.
                _participant = null;
                _livelinessTopicSample = null;
                _isInitialized = false;
                _firstPublicationSent = false;
            }
        }

        public void Disable()
        {
            lock (_interfaceLock)
            {
                // Returns quietly if not enabled, before the disposed and initialized checks run.
                if (!_enabled)
                {
                    return;
                }

                Fence.CheckCallerNotDisposed(_isDisposed, "InventoryManager", nameof(Disable));
                Fence.CheckCallerInitialized(_isInitialized, nameof(Disable));

                // The Disconnected state is published while _enabled is still true, so peers
                // receive it. The entities stay alive, so Enable can be called again afterwards.
                LocalParticipantState.ConnectionStatus = ConnectionStatus.Disconnected;
                PublishUpdatedLivelinessTopicData();

                // PublishUpdatedLivelinessTopicData has just restarted the info timer; it is
                // stopped again here so that no Disconnected sample keeps being re-sent.
                _livelinessInfoRepublicationTimer.Enabled = false;

                _enabled = false;
                _livelinessRepublicationTimer.Stop(true);
            }
        }

        /// <summary>
        /// Compares the live state with the copy last published and writes only on a difference.
        /// Stopping and restarting the one-second timer around the write means the next periodic
        /// resend comes a full second after the latest change.
        /// </summary>
        internal void PublishUpdatedLivelinessTopicData()
        {
            // If already sent, do not republish
            if (!LocalParticipantState.Equals(_localParticipantStateCache))
            {
                // Stop potential loop for cyclic publication of participant state
                _livelinessInfoRepublicationTimer.Stop();

                // The cache is updated before the write, so a write that throws still counts as
                // published for the next comparison.
                _localParticipantStateCache.CopyFrom(LocalParticipantState);
                DoPublishLivelinessInfoTopicData();

                // Republish periodically in order to assure a possibly new instance holder will receive information "sometimes".
                // Never publish more often than each second,
                _livelinessInfoRepublicationTimer.Start();
            }
        }

        private void InitializeLivelinessTopic(AbstractQosProfile profile, IEnumerable<string> partitions)
        {
            // Create RENLAREX builtin topics and entities
            _topicLiveliness = _participant.CreateTopic<KeyedStringTopicType>(_livelinessTopicName, profile.GetTopicQos(_livelinessTopicName));
            if (_topicLiveliness == null)
            {
                var context = new DdsExceptionContext(_busNetworkManagerName, _domainId, _participant, _livelinessTopicName);
                throw new BusNetworkException(context, context.GetSanitizedMessage("create_topic"));
            }

            // The partitions are materialized once because they are enumerated twice, for the
            // publisher and the subscriber. A null argument makes ToList throw
            // ArgumentNullException.
            var partitionsList = partitions as IList<string>
                                 ?? partitions.ToList();

            // Writer and reader entities are created first; then each entity is enabled in
            // parent-before-child order: topic, publisher, writer, subscriber, reader.
            InitializeLivelinessTopicPublishingEntities(profile, partitionsList);
            InitializeLivelinessTopicReadingEntities(profile, partitionsList);

            WrapAndRethrowDdsExceptions(
                "enable",
                _topicLiveliness,
                _livelinessInfoTopicName,
                () => _topicLiveliness.Enable());

            WrapAndRethrowDdsExceptions(
                "enable",
                _publisherLiveliness,
                _livelinessInfoTopicName,
                () => _publisherLiveliness.Enable());

            WrapAndRethrowDdsExceptions(
                "enable",
                _writerLiveliness,
                _livelinessInfoTopicName,
                () => _writerLiveliness.Enable());

            WrapAndRethrowDdsExceptions(
                "enable",
                _subscriberLiveliness,
                _livelinessInfoTopicName,
                () => _subscriberLiveliness.Enable());

            WrapAndRethrowDdsExceptions(
                "enable",
                _readerLiveliness,
                _livelinessInfoTopicName,
                () => _readerLiveliness.Enable());
        }

        /// <summary>
        /// Builds the subscriber for heartbeats, creates its reader and hooks up the wait set that
        /// watches liveliness changes; each creation failure throws BusNetworkException.
        /// </summary>
        private void InitializeLivelinessTopicReadingEntities(AbstractQosProfile profile, IEnumerable<string> busPartitions)
        {
            var subscriberQos = profile.GetSubscriberQos();

            // Adds each bus partition to the partitions the profile already holds. With no bus
            // partitions, the profile's own partition list is used unchanged.
            foreach (var onePartition in busPartitions)
            {
                var partition = subscriberQos.Partition
                                             .With(p => p.EnsureContains(onePartition));
                subscriberQos = subscriberQos.WithPartition(partition);
            }

            _subscriberLiveliness = _participant.CreateSubscriber(subscriberQos);
            if (_subscriberLiveliness == null)
            {
                var context = new DdsExceptionContext(_busNetworkManagerName, _domainId, _participant, _livelinessTopicName);
                throw new BusNetworkException(context, context.GetSanitizedMessage("create_subscriber"));
            }

            var profileQos = profile.GetDataReaderQos(_livelinessTopicName);
            _readerLiveliness = _subscriberLiveliness.CreateDataReader(_topicLiveliness, profileQos);
            if (_readerLiveliness == null)
            {
                var context = new DdsExceptionContext(_busNetworkManagerName, _domainId, _subscriberLiveliness, _livelinessTopicName);
                throw new BusNetworkException(context, context.GetSanitizedMessage("create_reader"));
            }

            // Must follow reader creation, because the wait set watches this reader's status
            // condition.
            InitializeLivelinessWaitSet();
        }

        /// <summary>
        /// Creates the heartbeat publisher, with the same partition merge as the reader side, and
        /// its writer; a null result throws BusNetworkException.
        /// </summary>
        private void InitializeLivelinessTopicPublishingEntities(AbstractQosProfile profile, IEnumerable<string> busPartitions)
        {
            var publisherQos = profile.GetPublisherQos();

            foreach (var onePartition in busPartitions)
            {
                var partition = publisherQos.Partition
                                            .With(p => p.EnsureContains(onePartition));
                publisherQos = publisherQos.WithPartition(partition);
            }

            _publisherLiveliness = _participant.CreatePublisher(publisherQos);
            if (_publisherLiveliness == null)
            {
                var context = new DdsExceptionContext(_busNetworkManagerName, _domainId, _participant, _livelinessTopicName);
                throw new BusNetworkException(context, context.GetSanitizedMessage("create_publisher"));
            }

            var profileQos = profile.GetDataWriterQos(_livelinessTopicName);
            _writerLiveliness = _publisherLiveliness.CreateDataWriter(_topicLiveliness, profileQos);
            if (_writerLiveliness == null)
            {
                var context = new DdsExceptionContext(_busNetworkManagerName, _domainId, _publisherLiveliness, _livelinessTopicName);
                throw new BusNetworkException(context, context.GetSanitizedMessage("create_writer"));
            }
        }

        /// <summary>
        /// Sets up the background thread that blocks on the wait set. Its priority comes from the
        /// liveliness profile, and it is a background thread, so it does not keep the process
        /// alive.
        /// </summary>
        private void InitializeLivelinessWaitSet()
        {
            _waitSet = new WaitSet();
            _cancelCondition = new GuardCondition();
            _thread = new Thread(DoLivelinessWaitSetThreadActivity) { IsBackground = true, Priority = _profileLiveliness.Priority.ToThreadPriority() };
            _statusCondition = _readerLiveliness.StatusCondition;

            _waitSet.AttachCondition(_statusCondition);
            _waitSet.AttachCondition(_cancelCondition);

            // Only liveliness changes wake the status condition, so the thread wakes either for
            // those or for the cancel guard.
            _statusCondition.EnabledStatuses = StatusMask.LivelinessChanged;

            _thread.Start();
        }

        /// <summary>
        /// Mirrors InitializeLivelinessTopic for the info topic. Received info samples here are
        /// handled by a data listener instead of the wait-set thread.
        /// </summary>
        private void InitializeLivelinessInfoTopic(
            AbstractQosProfile profile,
            IEnumerable<string> partitions)
        {
            // Create RENLAREX builtin topics and entities
            _topicInfo = _participant.CreateTopic<KeyedStringTopicType>(_livelinessInfoTopicName, profile.GetTopicQos(_livelinessInfoTopicName));
            if (_topicInfo == null)
            {
                var context = new DdsExceptionContext(_busNetworkManagerName, _domainId, _participant, _livelinessInfoTopicName);
                throw new BusNetworkException(context, context.GetSanitizedMessage("create_topic"));
            }

            var partitionsList = partitions as IList<string>
                                 ?? partitions.ToList();

            InitializeLivelinessInfoTopicPublishingEntities(profile, partitionsList);
            InitializeLivelinessInfoTopicReadingEntities(profile, partitionsList);

            WrapAndRethrowDdsExceptions(
                "enable",
                _topicInfo,
                _livelinessInfoTopicName,
                () => _topicInfo.Enable());

            WrapAndRethrowDdsExceptions(
                "enable",
                _publisherInfo,
                _livelinessInfoTopicName,
                () => _publisherInfo.Enable());

            WrapAndRethrowDdsExceptions(
                "enable",
                _writerInfo,
                _livelinessInfoTopicName,
                () => _writerInfo.Enable());

            WrapAndRethrowDdsExceptions(
                "enable",
                _subscriberInfo,
                _livelinessInfoTopicName,
                () => _subscriberInfo.Enable());

            WrapAndRethrowDdsExceptions(
                "enable",
                _readerInfo,
                _livelinessInfoTopicName,
                () => _readerInfo.Enable());
        }

        /// <summary>
        /// Creates the info subscriber and reader, then attaches a listener that feeds each
        /// received sample into OnLivelinessTopicDataUpdatedAction.
        /// </summary>
        private void InitializeLivelinessInfoTopicReadingEntities(AbstractQosProfile profile, IEnumerable<string> busPartitions)
        {
            var subscriberQos = profile.GetSubscriberQos();

            foreach (var onePartition in busPartitions)
            {
                var partition = subscriberQos.Partition
                                             .With(p => p.EnsureContains(onePartition));
                subscriberQos = subscriberQos.WithPartition(partition);
            }

            _subscriberInfo = _participant.CreateSubscriber(subscriberQos);
            if (_subscriberInfo == null)
            {
                var context = new DdsExceptionContext(_busNetworkManagerName, _domainId, _participant, _livelinessInfoTopicName);
                throw new BusNetworkException(context, context.GetSanitizedMessage("create_subscriber"));
            }

            var profileQos = profile.GetDataReaderQos(_livelinessInfoTopicName);
            _readerInfo = _subscriberInfo.CreateDataReader(_topicInfo, profileQos);
            if (_readerInfo == null)
            {
                var context = new DdsExceptionContext(_busNetworkManagerName, _domainId, _subscriberInfo, _livelinessInfoTopicName);
                throw new BusNetworkException(context, context.GetSanitizedMessage("create_reader"));
            }

            _livelinessInfoListener = new GenericWaitSetDataListener<KeyedStringTopicType>(
                _loggingManager,
                OnLivelinessTopicDataUpdatedAction,
                _readerInfo,
                _profileInfo.Priority);
            // Errors reported by the listener are forwarded as this handler's own
            // BusNetworkErrorDetected event.
            _livelinessInfoListener.BusNetworkErrorDetected += LivelinessInfoListenerOnBusNetworkErrorDetected;
        }

        /// <summary>
        /// Creates the info publisher and writer, with the same partition merge and the same null
        /// checks as the other setup methods.
        /// </summary>
        private void InitializeLivelinessInfoTopicPublishingEntities(AbstractQosProfile profile,
            IEnumerable<string> busPartitions)
        {
            var publisherQos = profile.GetPublisherQos();

            foreach (var onePartition in busPartitions)
            {
                var partition = publisherQos.Partition
                                            .With(p => p.EnsureContains(onePartition));
                publisherQos = publisherQos.WithPartition(partition);
            }

            _publisherInfo = _participant.CreatePublisher(publisherQos);
            if (_publisherInfo == null)
            {
                var context = new DdsExceptionContext(_busNetworkManagerName, _domainId, _participant, _livelinessInfoTopicName);
                throw new BusNetworkException(context, context.GetSanitizedMessage("create_publisher"));
            }

            var profileQos = profile.GetDataWriterQos(_livelinessInfoTopicName);
            _writerInfo = _publisherInfo.CreateDataWriter(_topicInfo, profileQos);
            if (_writerInfo == null)
            {
                var context = new DdsExceptionContext(_busNetworkManagerName, _domainId, _publisherInfo, _livelinessInfoTopicName);
                throw new BusNetworkException(context, context.GetSanitizedMessage("create_writer"));
            }
        }

        /// <summary>
        /// Entry point for every received info sample. It runs under _interfaceLock, so it is
        /// serialized with the wait-set thread and the public methods.
        /// </summary>
        private void OnLivelinessTopicDataUpdatedAction(CalviliaSampleInfo sampleInfo, KeyedStringTopicType sampleData)
        {
            lock (_interfaceLock)
            {
                try
                {
                    // Skips this manager's own instances, so it never records itself as a peer.
                    if (sampleInfo.InstanceHandle.Equals(_stateInfoHandle) || sampleInfo.InstanceHandle.Equals(_livelinessHandle))
                    {
                        return;
                    }

                    // Only alive instances with valid data carry a state to parse. Disposals and
                    // instances that lost their writers arrive without valid data and are treated
                    // as departures.
                    if (sampleInfo.InstanceState.IsAlive() && sampleInfo.IsValidData)
                    {
                        TreatSampleAlive(sampleData, sampleInfo);
                    }
                    else
                    {
                        TreatSampleDeleted(sampleInfo);
                    }
                }
                catch (System.Exception ex)
                {
                    _loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Error(ex,
                        "{0}.{1}: {2}",
                        _logMessagePrefix,
                        nameof(OnLivelinessTopicDataUpdatedAction),
                        "An error occurred while handling liveliness change transmitted by another Bus Network Manager. Contact administrator if this often reoccurs.");
                    OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs("An error occurred while handling liveliness change transmitted by another Bus Network Manager. Contact administrator if this often reoccurs."));
                }
            }
        }

        /// <summary>
        /// Parses the peer's state from JSON. Connected adds or updates the peer, Disconnected
        /// marks it departed, and any other status, such as Lost, is ignored here.
        /// </summary>
        private void TreatSampleAlive(KeyedStringTopicType sample, CalviliaSampleInfo info)
        {
            // Monitor locks are re-entrant, so taking _interfaceLock again when already called
            // under it does not block.
            lock (_interfaceLock)
            {
                var stateFromSample = JsonConvert.DeserializeObject<ParticipantState>(sample.Value);
                switch (stateFromSample.ConnectionStatus)
                {
                    case ConnectionStatus.Connected:
                        ReceivedConnectedStatus(info.InstanceHandle, stateFromSample);
                        break;
                    case ConnectionStatus.Disconnected:
                        ReceivedDepartedStatus(info.InstanceHandle, ConnectionStatus.Disconnected);
                        break;
                }
            }
        }

        /// <summary>
        /// Tells a clean disposal, reported as Disconnected, apart from the loss of all writers,
        /// reported as Lost; other instance states cause no change.
        /// </summary>
        private void TreatSampleDeleted(CalviliaSampleInfo sampleInfo)
        {
            lock (_interfaceLock)
            {
                if (sampleInfo.InstanceState == Omg.Dds.Subscription.InstanceState.NotAliveDisposed)
                {
                    ReceivedDepartedStatus(sampleInfo.InstanceHandle, ConnectionStatus.Disconnected);
                }
                else if(sampleInfo.InstanceState == Omg.Dds.Subscription.InstanceState.NotAliveNoWriters)
                {
                    ReceivedDepartedStatus(sampleInfo.InstanceHandle, ConnectionStatus.Lost);
                }
            }
        }

        /// <summary>
        /// Called by the wait-set thread when the liveliness reader's status changed; it looks for
        /// heartbeat instances that are no longer alive.
        /// </summary>
        private void TreatLivelinessChangedStatus(DataReader<KeyedStringTopicType> reader)
        {
            lock (_interfaceLock)
            {
                // Stops work if Dispose has already run while the thread was waking up.
                if (_isDisposed)
                {
                    return;
                }

                try
                {
                    Thread.BeginThreadAffinity();

                    // NotAliveCount.Change counts writers that lost liveliness since the status
                    // was last read; zero means only gains occurred, so there is nothing to mark
                    // as departed.
                    if (reader.LivelinessChangedStatus.NotAliveCount.Change > 0)
                    {
                        // Detect, which instances/writers have went offline. Do not manipulate own state.
                        using (var samples = reader.Select().Read())
                        {
                            foreach (var sample in samples)
                            {
                                if (sample.Info.State.Instance.IsNotAlive())
                                {
                                    TreatSampleDeleted(new CalviliaSampleInfo(sample.Data, sample.Info, reader));
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Thread.EndThreadAffinity();
                }
            }
        }

        /// <summary>
        /// Records a peer that announced Connected. A known handle is updated in place and raises
        /// Updated only if something changed; a new handle raises Discovered with the best known
        /// prior state.
        /// </summary>
        private void ReceivedConnectedStatus(InstanceHandle handle, ParticipantState receivedState)
        {
            var wasExistant = false;
            ParticipantState previous = null;

            receivedState =
                ConnectedParticipants
                    .AddOrUpdate(
                        handle,
                        theHandle => new ParticipantState(receivedState),
                        (theHandle, theFoundState) =>
                        {
                            // The snapshot is taken before CopyFrom overwrites the stored object,
                            // so the Updated event can show the old values.
                            previous = new ParticipantState(theFoundState);
                            theFoundState.CopyFrom(receivedState);
                            wasExistant = true;
                            return theFoundState;
                        });

            // After AddOrUpdate, receivedState refers to the stored dictionary object in both
            // branches.
            if (wasExistant)
            {
                if (!previous.Equals(receivedState) && _enabled)
                {
                    var args = new MatchingParticipantChangedEventArgs(previous, receivedState);
                    MatchingParticipantUpdated?.Invoke(this, args);
                }
            }
            else
            {
                MatchingParticipantChangedEventArgs args;
                // The first choice of prior state is the same handle's entry, if it previously
                // departed.
                if (NotConnectedParticipants.TryRemove(handle, out var stateOfDepartedParticipant))
                {
                    args = new MatchingParticipantChangedEventArgs(stateOfDepartedParticipant, receivedState);
                }
                else if (_lastKnownMatchedHandle.TryGetValue(receivedState.FailoverStratum, out var lastKnownMatchedHandle))
                {
                    if (!NotConnectedParticipants.TryRemove(lastKnownMatchedHandle, out var theMatchedState))
                    {
                        theMatchedState = new ParticipantState();
                    }
                    args = new MatchingParticipantChangedEventArgs(theMatchedState, receivedState);
                }
                else
                {
                    args = new MatchingParticipantChangedEventArgs(new ParticipantState(), receivedState);
                }

                // Remembers this handle for its stratum, so a later return under yet another
                // handle can be paired with it.
                _lastKnownMatchedHandle[receivedState.FailoverStratum] = handle;

                // While disabled, for example during Enable's historical wait, peers are recorded
                // but no event is raised.
                if (_enabled)
                {
                    MatchingParticipantDiscovered?.Invoke(this, args);
                }
            }
        }

        /// <summary>
        /// Moves a connected peer into NotConnectedParticipants with the given status and raises
        /// Departed. Handles not currently connected are ignored, so a peer reported both as
        /// disposed and as lost raises Departed only once.
        /// </summary>
        private void ReceivedDepartedStatus(InstanceHandle handle,
            ConnectionStatus notConnectedStatus)
        {
            if (ConnectedParticipants.TryRemove(handle, out var previous))
            {
                ParticipantState newStateOfDepartedParticipant;
                ConnectedParticipants.TryRemove(handle, out var _);
                newStateOfDepartedParticipant =
                    NotConnectedParticipants
                        .AddOrUpdate(
                            handle,
                            theHandle => new ParticipantState(previous)
                            {
                                ConnectionStatus = notConnectedStatus
                            },
                            (theHandle, theFoundState) =>
                            {
                                theFoundState.CopyFrom(previous);
                                theFoundState.ConnectionStatus = notConnectedStatus;
                                return theFoundState;
                            });

                // Arguments pair the last connected state with the departed copy that carries the
                // new status.
                if (_enabled)
                {
                    MatchingParticipantDeparted?.Invoke(this, new MatchingParticipantChangedEventArgs(previous, newStateOfDepartedParticipant));
                }
            }
        }

        /// <summary>
        /// Writes one heartbeat sample. Its Value stays empty; only regular writes matter, because
        /// they keep the writer's liveliness asserted for peers.
        /// </summary>
        private void DoPublishLivelinessTopicData()
        {

            if (!_enabled)
            {
                return;
            }

            try
            {
                Thread.BeginThreadAffinity();
                // The instance is registered lazily on the first heartbeat after each Initialize,
                // using the same participant-derived key as the info sample.
                if (_livelinessTopicSample == null)
                {
                    _livelinessTopicSample = new KeyedStringTopicType
                    {
                        Key = HandleRepresentationTools.SanitizeHandleString(_participant.InstanceHandle.ToString()),
                        Value = string.Empty
                    };
                    WrapAndRethrowDdsExceptions(
                        "register_instance",
                        _writerLiveliness,
                        _livelinessTopicName,
                        () => _livelinessHandle = _writerLiveliness.RegisterInstance(_livelinessTopicSample));
                }
                WrapAndRethrowDdsExceptions(
                    "write",
                    _writerLiveliness,
                    _livelinessTopicName,
                    () => _writerLiveliness.Write(_livelinessTopicSample, ref _livelinessHandle));
            }
            finally
            {
                Thread.EndThreadAffinity();
            }
        }

        /// <summary>
        /// Serializes the current local state into the reused sample. The text is refreshed even
        /// when disabled, but it is written only while enabled.
        /// </summary>
        private void DoPublishLivelinessInfoTopicData()
        {
            _lastLivelinessInfoTopicSample.Value = JsonConvert.SerializeObject(LocalParticipantState);

            if (!_enabled)
            {
                return;
            }

            try
            {
                Thread.BeginThreadAffinity();
                // The instance is registered once per initialization, and the handle is stored so
                // that later writes and the disposal in DeInitialize refer to it.
                if (!_firstPublicationSent)
                {
                    WrapAndRethrowDdsExceptions(
                        "register_instance",
                        _writerInfo,
                        _livelinessInfoTopicName,
                        () => _stateInfoHandle = _writerInfo.RegisterInstance(_lastLivelinessInfoTopicSample));
                    _firstPublicationSent = true;
                }

                WrapAndRethrowDdsExceptions(
                    "write",
                    _writerInfo,
                    _livelinessInfoTopicName,
                    () => _writerInfo.Write(_lastLivelinessInfoTopicSample, ref _stateInfoHandle));
            }
            finally
            {
                Thread.EndThreadAffinity();
            }
        }

        /// <summary>
        /// Loop of the wait-set thread: it blocks until a condition fires, leaves on cancel, and
        /// handles liveliness changes otherwise.
        /// </summary>
        private void DoLivelinessWaitSetThreadActivity()
        {
            while (true)
            {
                try
                {
                    if (_isDisposed)
                    {
                        break;
                    }

                    // Waits without a timeout, so the thread only wakes for a triggered condition;
                    // the cancel guard is what ends it.
                    var triggered = _waitSet.Wait(Omg.Dds.Core.Duration.Infinite);
                    if (triggered == null)
                    {
                        continue;
                    }

                    foreach (var activeCondition in triggered.ToList())
                    {
                        if (activeCondition == _cancelCondition &&
                            activeCondition.TriggerValue)
                        {
                            // The guard is reset before leaving, so that a later wait on the same
                            // guard condition does not fire at once.
                            _cancelCondition.TriggerValue = false;
                            return;
                        }

                        if (activeCondition == _statusCondition &&
                            activeCondition.TriggerValue &&
                            (_readerLiveliness.StatusChanges & StatusMask.LivelinessChanged) != 0)
                        {
                            TreatLivelinessChangedStatus(_readerLiveliness);
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    HandleException(_readerLiveliness, exception, "Message of topic {0} was not handled correctly. See inner Exception.");
                }
            }
        }

        /// <summary>
        /// The periodic info resend skips ticks while disabled or while the failover mode is still
        /// Undefined, the same rule Enable applies.
        /// </summary>
        private void LivelinessInfoRepublicationTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            if (!_enabled || LocalParticipantState.FailoverFailbackMode == FailoverFailbackMode.Undefined)
            {
                return;
            }

            // System.Timers can raise Elapsed again before the previous handler ends; this lock
            // keeps those writes from overlapping.
            lock (_publicationLock)
            {
                DoPublishLivelinessInfoTopicData();
            }
        }

        private void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
        {
            // After Dispose, errors are no longer raised to subscribers.
            if (_isDisposed)
            {
                return;
            }

            BusNetworkErrorDetected?.Invoke(this, e);
        }

        private void LivelinessInfoListenerOnBusNetworkErrorDetected(object sender, BusNetworkErrorEventArgs busNetworkErrorEventArgs)
        {
            OnBusNetworkErrorDetected(busNetworkErrorEventArgs);
        }

        /// <summary>
        /// Passes the manager name, domain id, entity and topic to the shared exception handler
        /// along with the DDS action, so failures carry that context.
        /// </summary>
        private void WrapAndRethrowDdsExceptions(string ddsCallInfo, Entity ddsEntity, string topic, Action ddsAction)
        {
            _exceptionHandler.WrapAndRethrowDdsExceptions(ddsCallInfo, _busNetworkManagerName, _domainId, ddsEntity, topic, ddsAction);
        }

        /// <summary>
        /// errorString is a format string with {0} filled by the topic name; for example, a null
        /// reader gives "Message of topic unknown topic was not handled correctly. See inner
        /// Exception.".
        /// </summary>
        private void HandleException(AnyDataReader reader, System.Exception exception, string errorString)
        {
            var topicDescription = reader?.TopicDescription;
            var topicName = "unknown topic";
            if (topicDescription != null &&
                !string.IsNullOrEmpty(topicDescription.Name))
            {
                topicName = topicDescription.Name;
            }

            _loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Warn(exception,
                errorString, topicName);

            OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(string.Format(CultureInfo.CurrentCulture, errorString, topicName)));
        }

        /// <summary>
        /// Calls to this method are compiled away unless the FOFBDEBUG symbol is defined.
        /// </summary>
        [Conditional("FOFBDEBUG")]
        private void ConditionalFoFbDebugLogMessage(string message)
        {
            _loggingManager.CalviliaFrameworkLoggingTraceHandler.Message(message);
        }

        [Conditional("FOFBDEBUG")]
        private void ConditionalFoFbDebugLogStateChange()
        {
            _loggingManager.CalviliaFrameworkLoggingTraceHandler.Message("{0}: New state: Stratum: {1}; Reason: {2}; Mode: {3}; Highest stratum: {4}",
                _logMessagePrefix,
                LocalParticipantState.FailoverStratum,
                LocalParticipantState.ElevationReason,
                LocalParticipantState.FailoverFailbackMode,
                LocalParticipantState.HighestKnownStratum);
        }

        /// <summary>
        /// Compiled away unless DEBUG is defined. The called method is not conditional itself, and
        /// it always logs the manager name property first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Conditional("DEBUG")]
        private void ConditionalLogCallerEntry([CallerMemberName]string callerName=null)
        {
            ConditionalLogMethodEntry(callerName, Enumerable.Empty<KeyValuePair<string, string>>());
        }

        [ExcludeFromCodeCoverage]
        private void ConditionalLogMethodEntry(string methodName, IEnumerable<KeyValuePair<string, string>> additionalProperties)
        {
            var properties = new List<KeyValuePair<string, string>>
            {
                _logBusNetworkManagerNameProperty
            };

            foreach (var property in additionalProperties)
            {
                properties.Add(property);
            }

            _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(properties, "{0}.{1}", _logMessagePrefix, methodName);
        }

        /// <summary>
        /// Idempotent. DeInitialize runs before _isDisposed is set, because it refuses to run once
        /// the handler is disposed.
        /// </summary>
        public void Dispose()
        {
            lock (_interfaceLock)
            {
                if (_isDisposed)
                {
                    return;
                }

                DeInitialize();

                _rwLock?.Dispose();
                _rwLock = null;

                _livelinessInfoRepublicationTimer.Dispose();

                _waitSet?.Dispose();
                _cancelCondition?.Dispose();

                // Set last, after all resources are released, so that later calls to public
                // methods fail their disposed checks.
                _isDisposed = true;
            }
        }
    }
}
