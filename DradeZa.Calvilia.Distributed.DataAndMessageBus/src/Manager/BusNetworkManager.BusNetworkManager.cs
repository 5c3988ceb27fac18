/*
 * Manages one DDS domain participant for an application bus. It loads and adjusts QoS, validates
 * the connection parameters, creates the participant, and keeps the lists of data and
 * remote-command publishers and subscribers built on top of it. Initialize builds and enables the
 * participant; Connect then enables publishers, subscribers, inventory, liveliness and the
 * failover manager, while Disconnect, UpdateConnectionParameters and Dispose take these apart
 * again in reverse order. DDS publishers, subscribers and topics are handed out through
 * ObjectTracker instances kept in maps keyed by coherent group or topic name, and each tracker's
 * delete callback removes its own map entry. With failover support, a liveliness handler and a
 * failover/failback manager decide mastership, and written samples go into a time-limited cache
 * that can be replayed inside coherent sets. Most public members first check the disposed and
 * initialized flags and then serialise on one per-instance lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using Renlarex.Utility;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Replicator;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport;
using Guid = System.Guid;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using Publisher = Renlarex.Dds.Publication.Publisher;

    /// <summary>
    /// Sealed implementation whose Dispose releases the participant, the cleanup timer and every
    /// publisher and subscriber still held in its lists, and detaches the handlers it attached to
    /// its helpers.
    /// </summary>
    public sealed class BusNetworkManager : IBusNetworkManager, IDisposable
    {
        // This Regex detects an optional "rtps" or participant index prefix in a peer descriptor.
        private readonly Regex _participantIndexRegex = new Regex(@"^((?<rtps>rtps)|(?<partIndex>\d+)@)?.*:{0,1}(\/){0,2}.*");

        #region private static const strings

        /// Pattern to define a wildcard group, either "*" or "?"
        private const string WILDCARD_GROUP = @"(\*|\?)";

        /// <summary>
        /// Characters allowed inside a bracketed set: anything except dash, comma, slash, question
        /// mark, asterisk, brackets, caret, exclamation mark, backslash and percent.
        /// CHARACTER_SET_GROUP builds either a single one of these or a range of two around a dash,
        /// so "[a-z]" is a valid set but "[*]" is not.
        /// </summary>
        private const string ALLOWED_CHARS_IN_SETS = @"[^-,/?*[\]\^!\\%]";
        /// <summary>
        /// Characters allowed outside a set: anything except brackets, backslash and comma. A comma
        /// can therefore only appear as the separator between operands in
        /// VALID_PARTITION_EXPRESSION, and a bracket only as part of a complete set. Worked
        /// examples: "a,b" and "[a-z]*" pass, while "a,,b", a leading comma and a lone "[" fail. An
        /// empty string also passes, because the outer group may repeat zero times.
        /// </summary>
        private const string ALLOWED_CHARS_ELSEWHERE = @"[^[\]\\,]";

        /// Pattern to define a characters set group, "["Group pattern"]" where Group pattern is either a single character
        /// or a range pattern (char-char)
        private const string CHARACTER_SET_GROUP = @"(\[(" + ALLOWED_CHARS_IN_SETS + "|(" + ALLOWED_CHARS_IN_SETS + "-" +
                                                   ALLOWED_CHARS_IN_SETS + "))+\\])";

        /// Pattern to define an alternation group, could be either wildcard group or character set group or 
        /// group excluding braquets and backslash
        private const string ALTERNATION_OPERAND_GROUP = "(" + WILDCARD_GROUP + "|" +
                                                         ALLOWED_CHARS_ELSEWHERE + "|" + CHARACTER_SET_GROUP + ")";

        /// Check whether the given partition name is compliant with OMG/NDDS Partition Name Expression grammar definition
        private const string VALID_PARTITION_EXPRESSION =
            "^(" + ALTERNATION_OPERAND_GROUP + // Expression must begin by an operand
            "(" + "," + ALTERNATION_OPERAND_GROUP + ")*" + // Additional operands can be added with ',' comma char
            ")*$"; // Repeat above sequence

        /// Check whether the given partition name contains printable ASCII characters only.
        private const string VALID_PARTITION_ENCODING = @"^[ -~]*$";

        // According to RENLAREX documentation, DDS_Builtint_String type is an unbounded piece of memory containing
        // zero or more 1-byte characters followed by a terminating character with the value 0.
        private const int DEFAULT_DDS_MAX_STRING_LENGTH = 1024;

        /// <summary>
        /// Participant property holding the size limit of the built-in string type;
        /// GetMaxStringSizeFromQos reads it from the participant QoS and subtracts one for the
        /// terminating zero.
        /// </summary>
        private const string DDS_BUILTIN_TYPE_STRING_MAX_SIZE_PROPERTY_NAME = "dds.builtin_type.string.max_size";

        /// <summary>
        /// Participant properties that receive the comma-joined interface lists built in
        /// DoSetAllowNetworkInterfaces, one property per UDP transport flavour; a property is only
        /// written when its joined list is not empty.
        /// </summary>
        private const string DDS_ALLOW_INTERFACES_UDPV4_PROPERTY_NAME =
            "dds.transport.UDPv4.builtin.parent.allow_interfaces";

        private const string DDS_ALLOW_INTERFACES_UDPV6_PROPERTY_NAME =
            "dds.transport.UDPv6.builtin.parent.allow_interfaces";

        private const string DDS_ALLOW_INTERFACES_UDPV4_WAN_PROPERTY_NAME =
            "dds.transport.UDPv4_WAN.builtin.parent.allow_interfaces";

        // Topic names must not exceed 255 chars and must use letters, digits, underscore (_), dot (.) and dash (-) only.
        internal const int TOPIC_NAME_MAX_LENGTH = 255;

        /// <summary>
        /// The quantifier's upper bound duplicates TOPIC_NAME_MAX_LENGTH, so the two must be
        /// changed together; the lower bound of 1 rejects an empty topic name, whereas
        /// MANAGER_NAME_VALIDATION accepts a length of 0.
        /// </summary>
        internal const string TOPIC_NAME_VALIDATION = @"^[_a-zA-Z0-9\-\.]{1,255}$";

        // Bus Network Manager Name must not exceed 255 chars and must use letters, digits, underscore (_), dot (.) and dash (-) only.
        internal const string MANAGER_NAME_VALIDATION = @"^[_a-zA-Z0-9\-\.]{0,255}$";

        #endregion

        #region private const strings

        /// <summary>
        /// Milliseconds added to twice the liveliness lease duration in DoInitialize to form
        /// _livelinessTopicPeriod, the age limit for samples in the failover cache.
        /// </summary>
        private const int PERIOD_MARGIN = 100;

        /// <summary>
        /// Participant properties written by InitializeMonitoringQos when monitoring is enabled and
        /// removed when it is not; the QoS library value below is also reused as the default
        /// library of the QoS provider in InitializeParticipantQos.
        /// </summary>
        private const string RENLAREX_MONITORING_LIBRARY_NAME = "renlarex.monitor.library";
        private const string RENLAREX_MONITORING_LIBRARY_VALUE = "rtimonitoring";
        private const string RENLAREX_MONITORING_CREATE_FUNCTION_NAME = "renlarex.monitor.create_function";
        private const string RENLAREX_MONITORING_CREATE_FUNCTION_VALUE = "RENLAREXDefaultMonitor_create";
        /// <summary>
        /// Unlike the other monitoring properties, its value comes from MonitoringDomainId in the
        /// connection parameters, written as an invariant-culture number after
        /// BusConnectionParametersGuards has checked it lies in 0..166.
        /// </summary>
        private const string RENLAREX_MONITORING_DOMAIN_ID_NAME = "renlarex.monitor.config.new_participant_domain_id";
        private const string RENLAREX_MONITORING_QOS_LIBRARY_NAME = "renlarex.monitor.config.qos_library";
        private const string RENLAREX_MONITORING_QOS_LIBRARY_VALUE = "CalviliaQosLibrary";
        private const string RENLAREX_MONITORING_QOS_PROFILE_NAME = "renlarex.monitor.config.qos_profile";
        private const string RENLAREX_MONITORING_QOS_PROFILE_VALUE = "DefaultMonitoringProfile";
        #endregion

        #region private static readonly objects

        /// <summary>
        /// Prefix of every trace message, built from the namespace and the class name, giving
        /// "DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager: BusNetworkManager".
        /// </summary>
        private static readonly string _logMessagePrefix =
            $"{typeof(BusNetworkManager).Namespace}: {nameof(BusNetworkManager)}";

        #endregion

        #region own private members

        /// <summary>
        /// Peer descriptors in the form produced by AddPeerParticipantIndex, so an index prefix may
        /// have been added; the collection does not reject duplicates and is exposed read-only
        /// through PeerList.
        /// </summary>
        private readonly IList<string> _peerMutableList;

        private readonly ReadOnlyCollection<string> _readonlyPeerList;

        /// <summary>
        /// Remote-command publishers added by RegisterRemoteCommandPublisher; the read-only wrapper
        /// is a view over this same collection, so additions and removals appear through
        /// RemoteCommandPublisherList without copying.
        /// </summary>
        private readonly IList<AbstractPublisher>
            _remoteCommandPublisherMutableList; // Always in sync with readonly list below.

        private readonly
            ReadOnlyCollection<AbstractPublisher> _readonlyRemoteCommandPublisherList; // Always in sync with mutable list above.

        /// <summary>
        /// Remote-command subscribers; unlike the publishers they are never registered with the
        /// failover/failback manager, only with the monitoring handler.
        /// </summary>
        private readonly IList<AbstractSubscriber>
            _remoteCommandSubscriberMutableList; // Always in sync with readonly list below.

        private readonly
            ReadOnlyCollection<AbstractSubscriber> _readonlyRemoteCommandSubscriberList; // Always in sync with mutable list above.

        /// <summary>
        /// Data publishers; each one is registered with the failover/failback manager on
        /// registration and again whenever a new manager is built by SetFailoverFailbackMode.
        /// </summary>
        private readonly IList<AbstractPublisher>
            _dataPublisherMutableList; // Always in sync with readonly list below.

        private readonly
            ReadOnlyCollection<AbstractPublisher> _readonlyDataPublisherList; // Always in sync with mutable list above.

        /// <summary>
        /// Data subscribers; enabled on registration when the manager is already connected,
        /// otherwise by EnableSubscribers during the next connect.
        /// </summary>
        private readonly IList<AbstractSubscriber>
            _dataSubscriberMutableList; // Always in sync with readonly list below.

        private readonly
            ReadOnlyCollection<AbstractSubscriber> _readonlyDataSubscriberList; // Always in sync with mutable list above.

        /// <summary>
        /// Shared DDS publishers per coherent group name, filled by RetrieveCoherentPublisher; the
        /// tracker's delete callback removes the entry, and BeginCoherentSet and EndCoherentSet
        /// iterate over whatever entries exist.
        /// </summary>
        private readonly IDictionary<string, ObjectTracker<Publisher>> _coherentPublishersMap;

        /// <summary>
        /// Shared DDS subscribers per coherent group, filled by RetrieveSubscriber only when a
        /// group name is given and the QoS profile allows group presentation.
        /// </summary>
        private readonly IDictionary<string, ObjectTracker<DdsSubscriber>> _coherentSubscribersMap;

        /// <summary>
        /// Topic trackers keyed only by topic name and created lazily by RetrieveTopic; the type
        /// given by the first request for a name is the one used to create the topic.
        /// </summary>
        private readonly IDictionary<string, ObjectTracker<IAnyTopic>> _topicsMap;

        /// <summary>
        /// Transports whose settings are currently written into _participantQos;
        /// ApplyNewAllowedTransports diffs a new list against this one to decide which settings to
        /// unset and which to set.
        /// </summary>
        private readonly List<TransportSettingsBase> _allowedTransportsMutable;

        private readonly ReadOnlyCollection<TransportSettingsBase> _readonlyAllowedTransports;

        /// <summary>
        /// Parser used for every QoS lookup of this manager, including the liveliness profiles read
        /// in DoInitialize and InitializeFailOverFailBack.
        /// </summary>
        private readonly QosParser _qosParser;

        /// <summary>
        /// Monitor taken by the public entry points of this instance; it is re-entrant, so
        /// DoInitialize, DoDisconnect and Connect can take it again while a caller such as
        /// UpdateConnectionParameters or Disconnect already holds it.
        /// </summary>
        private readonly object _interfaceLock;

        /// <summary>
        /// One-second timer that drops expired samples from the failover cache;
        /// InitializeConnectionParameters enables it exactly when failover support is on.
        /// </summary>
        private readonly Timer _cleanupSampleCacheTimer;

        private ILoggingManager _loggingManager;

        /// <summary>
        /// Key/value pair "ManagerName" and the manager name, attached to every trace message;
        /// assigned at the start of DoInitialize.
        /// </summary>
        private KeyValuePair<string, string> _logBusNetworkManagerName;

        private IExceptionHandler _exceptionHandler;

        /// <summary>
        /// Read-only wrapper over a private copy of the authorization properties, so later changes
        /// to the caller's dictionary do not reach it.
        /// </summary>
        private ReadOnlyDictionary<string, string> _authorizationProperties;

        /// <summary>
        /// Set at the end of Initialize and cleared in Dispose; checked through
        /// Fence.CheckCallerInitialized by most members that need the participant.
        /// </summary>
        private bool _isInitialized;

        private string _managerName;

        private string _roleName;

        /// <summary>
        /// True only when the stratum is zero or more and the role name is not blank; it decides
        /// whether a liveliness handler exists, which failover manager is built and whether the
        /// cache cleanup timer runs.
        /// </summary>
        private bool _failoverSupport;

        /// <summary>
        /// Taken from the connection parameters after a range check of -1 to 100; any negative
        /// value turns failover support off.
        /// </summary>
        private int _failoverStratum;

        /// <summary>
        /// Domain of the participant, checked to lie in 0..166 before use and set to -1 by Dispose.
        /// </summary>
        private int _busDomainId;

        /// <summary>
        /// Mutable partition list; InitializeConnectionParameters replaces it with a fresh list,
        /// and that list instance is handed to the inventory manager, the partition matcher and the
        /// liveliness handler.
        /// </summary>
        private IList<string> _busPartitionsMutable;

        private ReadOnlyCollection<string> _readonlyBusPartitions;

        /// <summary>
        /// Participant created by CreateDomainParticipant; DoDeInitialize disposes it and sets the
        /// field back to null, which is why several calls on it use the null-conditional operator.
        /// </summary>
        private DomainParticipant _domainParticipant;

        /// <summary>
        /// Transport list waiting to be applied; ApplyNewAllowedTransports consumes it and resets
        /// it to null, while DoSetAllowedTransports leaves it stored when the manager is connected.
        /// </summary>
        private IList<TransportSettingsBase> _newAllowedTransports;

        /// <summary>
        /// Set as the very last step of Dispose, so the Delete and InternalDelete calls made during
        /// disposal still pass their disposed checks.
        /// </summary>
        private bool _disposed;

        #endregion

        #region Properties

        /// <summary>
        /// Raised by OnBusNetworkPresenceChanged for each presence change reported by the inventory
        /// manager; a change with status Lost additionally raises BusNetworkError.
        /// </summary>
        public event EventHandler<BusPresenceChangedEventArgs> BusNetworkPresenceChanged;

        /// <summary>
        /// Raised with the new status by DoConnect, by Disconnect and by DoDeInitialize, so
        /// UpdateConnectionParameters and Dispose also report Disconnected.
        /// </summary>
        public event EventHandler<ConnectionStatusChangedEventArgs> ConnectionStatusChanged;

        /// <summary>
        /// Fed by the DDS logging device, the participant listener, the inventory, monitoring and
        /// failover/failback managers, a throwing user acceptance predicate and lost peer
        /// connections.
        /// </summary>
        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkError;

        /// <summary>
        /// Relayed from the failover/failback manager; the handler is attached anew each time
        /// InitializeFailOverFailBack builds a manager.
        /// </summary>
        public event EventHandler FailoverAccomplished;

        public event EventHandler FailbackAccomplished;

        internal ILoggingManager loggingManager => _loggingManager;

        internal IExceptionHandler exceptionHandler => _exceptionHandler;

        /// <summary>
        /// Delegates to the failover/failback manager; without failover support that is the
        /// no-failover manager built by InitializeFailOverFailBack.
        /// </summary>
        internal bool isPublicationEnabled
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(isPublicationEnabled));
                return _failoverFailbackManager.IsPublicationEnabled;
            }
        }

        /// <summary>
        /// Null when there is no liveliness handler, which is the case whenever failover support is
        /// off.
        /// </summary>
        internal ParticipantState localParticipantState
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(localParticipantState));
                return _livelinessTopicHandler?.LocalParticipantState;
            }
        }      
        
        /// <summary>
        /// Optional user predicate consulted by PeerAcceptanceDelegate only after the partition
        /// check has passed; when null, every peer with matching partitions is accepted.
        /// </summary>
        public PeerBusNetworkManagerAcceptancePredicate PeerBusNetworkManagerAcceptanceCheck
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(PeerBusNetworkManagerAcceptanceCheck));
                return _peerBusNetworkManagerAcceptanceCheck;
            }
            set
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(PeerBusNetworkManagerAcceptanceCheck));
                _peerBusNetworkManagerAcceptanceCheck = value;
            }
        }

        public bool IsInitialized
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(IsInitialized));
                return _isInitialized;
            }
        }

        /// <summary>
        /// True for every mode other than ManualFailoverManualFailback.
        /// </summary>
        public bool AutomaticFailover
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(AutomaticFailover));
                return _failoverFailbackMode != FailoverFailbackMode.ManualFailoverManualFailback;
            }
        }

        /// <summary>
        /// True only for AutomaticFailoverAutomaticFailback.
        /// </summary>
        public bool AutomaticFailback
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(AutomaticFailback));
                return _failoverFailbackMode == FailoverFailbackMode.AutomaticFailoverAutomaticFailback;
            }
        }

        /// <summary>
        /// AutomaticFailoverManualFailback from the constructor until the connection parameters or
        /// SetFailoverFailbackMode provide another value.
        /// </summary>
        public FailoverFailbackMode FailoverFailbackMode
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(FailoverFailbackMode));
                return _failoverFailbackMode;
            }
        }

        public bool FailoverSupport
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(FailoverSupport));
                return _failoverSupport;
            }
        }

        public int FailoverStratum
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(FailoverStratum));
                return _failoverStratum;
            }
        }

        /// <summary>
        /// Has no disposed check and returns 0 whenever no liveliness handler exists.
        /// </summary>
        public int MatchedPeersCount => _livelinessTopicHandler?.GetMatchedPeersCount() ?? 0;

        public QosParser QosParser
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(QosParser));
                return _qosParser;
            }
        }

        /// <summary>
        /// Explicit interface implementation returning the same parser instance as the public
        /// QosParser property.
        /// </summary>
        IQosParser IBusNetworkManager.QosParser
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(QosParser));
                // ReSharper disable once RedundantCast
                return (IQosParser) _qosParser;
            }
        }

        /// <summary>
        /// Unlike most getters it also requires initialization; when the parameters carried a blank
        /// name, the value is a generated GUID string.
        /// </summary>
        public string ManagerName
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(ManagerName));
                Fence.CheckCallerInitialized(_isInitialized, nameof(ManagerName));
                return _managerName;
            }
        }

        /// <summary>
        /// Empty string when the parameters gave no role; an empty role turns failover support off.
        /// </summary>
        public string ManagerRoleName
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(ManagerRoleName));
                Fence.CheckCallerInitialized(_isInitialized, nameof(ManagerRoleName));
                return _roleName;
            }
        }

        public int BusDomainId
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(BusDomainId));
                return _busDomainId;
            }
        }

        /// <summary>
        /// Returns the wrapper created by the most recent InitializeConnectionParameters, so a
        /// reference kept from before an update still shows the old partitions.
        /// </summary>
        public IReadOnlyCollection<string> BusPartitions
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(BusPartitions));
                return _readonlyBusPartitions;
            }
        }

        public IReadOnlyDictionary<string, string> AuthorizationProperties
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(AuthorizationProperties));
                return _authorizationProperties;
            }
        }

        /// <summary>
        /// The read-only collections of concrete publishers and subscribers are returned as
        /// IBusParticipant collections through the covariance of IReadOnlyCollection.
        /// </summary>
        public IReadOnlyCollection<IBusParticipant> RemoteCommandPublisherList
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(RemoteCommandPublisherList));
                return _readonlyRemoteCommandPublisherList;
            }
        }

        public IReadOnlyCollection<IBusParticipant> RemoteCommandSubscriberList
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(RemoteCommandSubscriberList));
                return _readonlyRemoteCommandSubscriberList;
            }
        }

        public IReadOnlyCollection<IBusParticipant> DataPublisherList
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DataPublisherList));
                return _readonlyDataPublisherList;
            }
        }

        public IReadOnlyCollection<IBusParticipant> DataSubscriberList
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DataSubscriberList));
                return _readonlyDataSubscriberList;
            }
        }

        /// <summary>
        /// Reflects the transports already written into the participant QoS, not a list still
        /// pending in _newAllowedTransports.
        /// </summary>
        public IReadOnlyCollection<TransportSettingsBase> AllowedTransports
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(AllowedTransports));
                return _readonlyAllowedTransports;
            }
        }

        public IReadOnlyCollection<string> PeerList
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(PeerList));
                return _readonlyPeerList;
            }
        }

        /// <summary>
        /// Available only after Initialize; it is the live participant used for peers, topics and
        /// participant-level ignore calls.
        /// </summary>
        [CLSCompliant(false)]
        public DomainParticipant DomainParticipant
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DomainParticipant));
                Fence.CheckCallerInitialized(_isInitialized, nameof(DomainParticipant));
                return _domainParticipant;
            }
        }

        /// <summary>
        /// The QoS built by InitializeParticipantQos and the later With... replacements in this
        /// class; it is the QoS the next participant is created with.
        /// </summary>
        [CLSCompliant(false)]
        public DomainParticipantQos DomainParticipantQos
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DomainParticipantQos));
                return _participantQos;
            }
        }

        [CLSCompliant(false)]
        public DomainParticipantFactoryQos DomainParticipantFactoryQos
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DomainParticipantFactoryQos));
                return _participantFactoryQos;
            }
        }

        /// <summary>
        /// Set to Connected only by DoConnect and to Disconnected by Disconnect and DoDeInitialize.
        /// </summary>
        public ConnectionStatus ConnectionStatus
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(ConnectionStatus));
                return _connectionStatus;
            }
        }

        /// <summary>
        /// Requires initialization; the null check on the failover/failback manager gives a clearer
        /// message if no manager has been built.
        /// </summary>
        public bool IsMaster
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(IsMaster));
                Fence.CheckCallerInitialized(_isInitialized, nameof(IsMaster));
                if (_failoverFailbackManager == null)
                {
                    throw new InvalidOperationException("Cannot determine Master/Slave status because this Bus Network Manager is not initialized yet.");
                }
                return _failoverFailbackManager.IsMaster;
            }
        }

        /// <summary>
        /// Reads the inventory of the manager created in InitializeInventory, so it needs a
        /// completed Initialize.
        /// </summary>
        public IReadOnlyCollection<IInventoryState> BusNetworkInventory
        {
            get
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(BusNetworkInventory));
                return _inventoryManager.Inventory;
            }
        }

        /// <summary>
        /// Created once in the constructor; the auto-property has no setter, so it is never
        /// replaced.
        /// </summary>
        public BusNetworkManagerMonitoring MonitoringInfo { get; }
        #endregion

        #region Handlers
        // Participant topic handler is used for handling peers discovery.
        private ParticipantTopicHandler _participantTopicListener;

        // Domain listener is used for handling communication issues.
        private DomainParticipantListener _domainParticipantListener;

        /// <summary>
        /// Guards _failoverCache; it is separate from _interfaceLock, so cache updates and the
        /// cleanup timer do not wait on lifecycle calls.
        /// </summary>
        private readonly object _failoverCacheLock = new object();
        /// <summary>
        /// Cached writes and disposals; each entry keeps the publisher, the sample, its deletion
        /// flag, its time and its write parameters for RepublishFailoverCache.
        /// </summary>
        private readonly List<FailoverCacheSample> _failoverCache = new List<FailoverCacheSample>();

        #endregion

        #region private members

        /// <summary>
        /// Built by InitializeFailOverFailBack according to the mode, replaced by
        /// SetFailoverFailbackMode and set to null at the end of Dispose.
        /// </summary>
        private IFailoverFailbackManager _failoverFailbackManager;

        private ConnectionStatus _connectionStatus;

        private FailoverFailbackMode _failoverFailbackMode;

        private DomainParticipantFactory _domainParticipantFactory;

        private DomainParticipantFactoryQos _participantFactoryQos;

        private DomainParticipantQos _participantQos;

        private PeerBusNetworkManagerAcceptancePredicate _peerBusNetworkManagerAcceptanceCheck;

        /// <summary>
        /// Built in DoInitialize from the bus partitions; PeerAcceptanceDelegate uses it to compare
        /// a remote manager's partitions with the local ones.
        /// </summary>
        private PartitionMatcher _partitionMatcher;

        /// <summary>
        /// Created by InitializeInventory on each initialization; its presence changes are relayed
        /// as BusNetworkPresenceChanged.
        /// </summary>
        private InventoryManager _inventoryManager;

        // Device used to receive and log DDS middleware messages
        private DdsLoggingDevice _ddsLoggingDevice;

        // Liveliness topic handler is designed for failover support
        private LivelinessTopicHandler _livelinessTopicHandler;
        /// <summary>
        /// Twice the liveliness lease plus PERIOD_MARGIN, computed in DoInitialize; cached samples
        /// older than this are dropped by the cleanup timer and skipped by RepublishFailoverCache.
        /// </summary>
        private TimeSpan _livelinessTopicPeriod;

        /// <summary>
        /// Exists only when the connection parameters enable monitoring; publishers and subscribers
        /// are registered with it when it exists.
        /// </summary>
        private MonitoringHandler _monitoringHandler;
        #endregion

        #region Network Capture

        /// <summary>
        /// Taken from the connection parameters; when set, DoInitialize starts a network capture on
        /// the participant and Dispose disables capturing again.
        /// </summary>
        private bool _isDebugMode;
        /// <summary>
        /// Capture started in DoInitialize in debug mode and stopped by DoDeInitialize just before
        /// the participant is disposed.
        /// </summary>
        private NetworkCapture _networkCapture;

        #endregion

        /// <summary>
        /// Pairs every mutable collection with a read-only wrapper over the same instance, so later
        /// additions and removals are visible through the public properties without copying. The
        /// cleanup timer is given a one-second interval with AutoReset but stays disabled until
        /// InitializeConnectionParameters enables it for failover support. Nothing touches DDS
        /// here; the participant only comes into existence in Initialize.
        /// </summary>
        public BusNetworkManager()
        {
            _interfaceLock = new object(); // This object is used as a lock by every BNM instance.
            _failoverFailbackMode = FailoverFailbackMode.AutomaticFailoverManualFailback;
            _authorizationProperties = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>());

            _busPartitionsMutable = new Collection<string>();
            _readonlyBusPartitions = new ReadOnlyCollection<string>(_busPartitionsMutable);

            _remoteCommandPublisherMutableList = new Collection<AbstractPublisher>();
            _readonlyRemoteCommandPublisherList = new ReadOnlyCollection<AbstractPublisher>(_remoteCommandPublisherMutableList);
            _remoteCommandSubscriberMutableList = new Collection<AbstractSubscriber>();
            _readonlyRemoteCommandSubscriberList = new ReadOnlyCollection<AbstractSubscriber>(_remoteCommandSubscriberMutableList);

            _dataPublisherMutableList = new Collection<AbstractPublisher>();
            _readonlyDataPublisherList = new ReadOnlyCollection<AbstractPublisher>(_dataPublisherMutableList);
            _dataSubscriberMutableList = new Collection<AbstractSubscriber>();
            _readonlyDataSubscriberList = new ReadOnlyCollection<AbstractSubscriber>(_dataSubscriberMutableList);

            _coherentPublishersMap = new Dictionary<string, ObjectTracker<Publisher>>();
            _coherentSubscribersMap = new Dictionary<string, ObjectTracker<DdsSubscriber>>();
            _topicsMap = new Dictionary<string, ObjectTracker<IAnyTopic>>();

            _peerMutableList = new Collection<string>();
            _readonlyPeerList = new ReadOnlyCollection<string>(_peerMutableList);

            _allowedTransportsMutable = new List<TransportSettingsBase>();
            _readonlyAllowedTransports = new ReadOnlyCollection<TransportSettingsBase>(_allowedTransportsMutable);

            _qosParser = new QosParser();
            _cleanupSampleCacheTimer = new Timer(1000);
            _cleanupSampleCacheTimer.Elapsed += OnCleanupSamplesTimedEvent;
            _cleanupSampleCacheTimer.AutoReset = true;
            _cleanupSampleCacheTimer.Enabled = false;

            MonitoringInfo = new BusNetworkManagerMonitoring();
        }

        #region IBusNetworkManager public methods

        /// <summary>
        /// A second call returns at once, even before the disposed check, so its parameters are
        /// ignored; UpdateConnectionParameters is the way to change them. Order matters: the
        /// participant QoS is loaded before BusConnectionParametersGuards, which reads resource
        /// limits through the DomainParticipantQos property, and default transports are written
        /// into that QoS first so that DoSetAllowedTransports can diff the configured list against
        /// them. The monitoring handler is created only after _isInitialized has been set.
        /// </summary>
        [CLSCompliant(false)]
        public void Initialize(IExceptionHandler exceptionHandler, ILoggingManager loggingManager,
                               BusConnectionParameters parameters)
        {
            if (_isInitialized) return;

            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(Initialize));
            Guard.ArgumentNotNull(exceptionHandler, nameof(exceptionHandler));
            Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));
            Guard.ArgumentNotNull(parameters, nameof(parameters));

            _loggingManager = loggingManager;
            _exceptionHandler = exceptionHandler;
            // Errors reported by the DDS logging device are relayed as BusNetworkError until
            // Dispose detaches this handler.
            _ddsLoggingDevice = DdsLoggingDevice.GetInstance(_loggingManager, parameters.IsDebugMode);
            _ddsLoggingDevice.BusNetworkErrorDetected += RelayOnBusNetworkErrorDetected;

            _domainParticipantFactory = DomainParticipantFactory.Instance;
            InitializeParticipantQos(parameters);
            InitializeMonitoringQos(parameters);
            InitializeAllowedTransports();
            BusConnectionParametersGuards(parameters);

            // BusConnectionParametersGuards has already replaced a blank name with a GUID string;
            // the role defaults to an empty string, which turns failover support off, and missing
            // authorization properties become an empty dictionary.
            if (string.IsNullOrWhiteSpace(parameters.BusManagerName))
            {
                parameters.BusManagerName = Guid.NewGuid().ToString();
            }
            parameters.BusManagerRoleName ??= string.Empty;
            parameters.AuthorizationProperties ??= new Dictionary<string, string>();
            DoInitialize(parameters);

            _isInitialized = true;

            // The monitoring handler is given this manager and the parameters; its errors are
            // relayed like the others.
            if (parameters.EnableMonitoring)
            {
                _monitoringHandler = new MonitoringHandler(this, parameters);
                _monitoringHandler.BusNetworkErrorDetected += RelayOnBusNetworkErrorDetected;
            }
        }

        /// <summary>
        /// Serialises on the instance lock; DoConnect does nothing but tracing when the status is
        /// already Connected, so repeated calls have no further effect.
        /// </summary>
        public void Connect()
        {
            lock (_interfaceLock)
            {
                DoConnect();
            }
        }

        /// <summary>
        /// Publishers and subscribers are deinitialized and then immediately initialized again, so
        /// they stay in their lists and registered for the next Connect, which enables them. The
        /// status is set to Disconnected and the event raised in the finally block even when
        /// teardown throws, for example when DoDisconnect's disposed check fails.
        /// </summary>
        public void Disconnect()
        {
            lock (_interfaceLock)
            {
                try
                {
                    DoDisconnect();
                    // Cleanup sample transmission cache in case of Disconnect() has been called before
                    // calling the second Connect() in a short amount of time.
                    InitializePublishers();
                    InitializeSubscribers();
                }
                finally
                {
                    _connectionStatus = ConnectionStatus.Disconnected;
                    OnConnectionStatusChanged(ConnectionStatus.Disconnected);
                }
            }
        }

        /// <summary>
        /// Validation runs before anything is torn down, so invalid parameters throw while the
        /// current participant is still intact. DoDeInitialize then destroys the participant and
        /// raises a Disconnected status, the whole participant is rebuilt from the new parameters,
        /// and the publishers and subscribers still in the lists are initialized against it.
        /// Connect is called at the end only if the manager was connected before; because the
        /// monitor is re-entrant, that nested call does not block on the lock already held here.
        /// </summary>
        public void UpdateConnectionParameters(BusConnectionParameters parameters)
        {
            lock (_interfaceLock)
            {
                Guard.ArgumentNotNull(parameters, nameof(parameters));
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(UpdateConnectionParameters));
                BusConnectionParametersGuards(parameters);

                // Captured before DoDeInitialize, which forces the status to Disconnected.
                var connectOnEnd = _connectionStatus == ConnectionStatus.Connected;
                DoDeInitialize();
                InitializeParticipantQos(parameters);
                InitializeMonitoringQos(parameters);
                InitializeAllowedTransports();

                if (string.IsNullOrWhiteSpace(parameters.BusManagerName))
                {
                    parameters.BusManagerName = Guid.NewGuid().ToString();
                }
                parameters.BusManagerRoleName ??= string.Empty;
                parameters.AuthorizationProperties ??= new Dictionary<string, string>();
                DoInitialize(parameters);

                if (parameters.EnableMonitoring)
                {
                    _monitoringHandler = new MonitoringHandler(this, parameters);
                    _monitoringHandler.BusNetworkErrorDetected += RelayOnBusNetworkErrorDetected;
                }
                // Publishers and subscribers were deinitialized by DoDeInitialize but kept in
                // their lists; this re-attaches them to the new participant and the new failover
                // and monitoring handlers.
                InitializePublishers();
                InitializeSubscribers();

                if (connectOnEnd)
                {
                    Connect();
                }
            }
        }

        /// <summary>
        /// Throws when failover support is off, that is when the stratum was negative or the role
        /// was blank; otherwise the failover/failback manager built for the current mode carries
        /// out the takeover.
        /// </summary>
        public void PerformTakeover()
        {
            lock (_interfaceLock)
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(PerformTakeover));
                Fence.CheckCallerInitialized(_isInitialized, nameof(PerformTakeover));

                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>> { _logBusNetworkManagerName },
                    "{0}.{1}", _logMessagePrefix, nameof(PerformTakeover));

                if (!_failoverSupport)
                {
                    throw new InvalidOperationException(
                        "Bus Network Manager has been connected without Failover support, thus it cannot be performed.");
                }

                _failoverFailbackManager?.PerformTakeover();
            }
        }

        /// <summary>
        /// Calling with the current mode only logs. A different mode detaches and deinitializes the
        /// old manager, builds a new one through InitializeFailOverFailBack, which also
        /// reinitializes the liveliness handler when failover support is on, and registers every
        /// data and remote-command publisher with it, since the new manager starts without
        /// registrations. The new manager is enabled at once only when connected; otherwise
        /// DoConnect enables it. Without failover support the new manager is the no-failover one
        /// whatever mode is stored.
        /// </summary>
        public void SetFailoverFailbackMode(FailoverFailbackMode failoverFailbackMode)
        {
            lock (_interfaceLock)
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(SetFailoverFailbackMode));
                Fence.CheckCallerInitialized(_isInitialized, nameof(SetFailoverFailbackMode));

                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName,
                    new KeyValuePair<string, string>(nameof(FailoverFailbackMode), failoverFailbackMode.ToString())
                }, "{0}.{1}", _logMessagePrefix, nameof(SetFailoverFailbackMode));

                if (failoverFailbackMode != _failoverFailbackMode)
                {
                    _failoverFailbackMode = failoverFailbackMode;

                    if (_failoverFailbackManager != null)
                    {
                        _failoverFailbackManager.FailbackPerformed -= FailoverFailbackManagerOnFailbackPerformed;
                        _failoverFailbackManager.FailoverPerformed -= FailoverFailbackManagerOnFailoverPerformed;
                        _failoverFailbackManager.BusNetworkErrorDetected -= RelayOnBusNetworkErrorDetected;
                        _failoverFailbackManager.DeInitialize();
                    }

                    InitializeFailOverFailBack();

                    // Re-register publishers
                    foreach (var publisher in _dataPublisherMutableList)
                    {
                        _failoverFailbackManager?.RegisterPublisher(publisher);
                    }

                    foreach (var publisher in _remoteCommandPublisherMutableList)
                    {
                        _failoverFailbackManager?.RegisterPublisher(publisher);
                    }

                    if (_connectionStatus == ConnectionStatus.Connected)
                    {
                        _failoverFailbackManager?.Enable();
                    }
                }
            }
        }
        #endregion

        public void AddPeer(string peer)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(AddPeer));
            Fence.CheckCallerInitialized(_isInitialized, nameof(AddPeer));
            Guard.ArgumentNotNullOrWhiteSpace(peer, nameof(peer));

            lock (_interfaceLock)
            {
                if (_allowedTransportsMutable.TrueForAll(oneTransport => !oneTransport.IsSupportedPeerFormat(peer)))
                {
                    throw new ArgumentException("No allowed transport has accepted the peer as a valid descriptor.", nameof(peer));
                }

                _loggingManager.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName,
                    new KeyValuePair<string, string>(nameof(peer), peer)
                }, "{0}.{1}", _logMessagePrefix, nameof(AddPeer));

                peer = AddPeerParticipantIndex(peer);
                _peerMutableList.Add(peer);
                _domainParticipant.AddPeer(peer);
            }
        }

        public void RemovePeer(string peer)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(RemovePeer));
            Fence.CheckCallerInitialized(_isInitialized, nameof(RemovePeer));
            Guard.ArgumentNotNullOrWhiteSpace(peer, nameof(peer));

            lock (_interfaceLock)
            {
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName,
                    new KeyValuePair<string, string>(nameof(peer), peer)
                }, "{0}.{1}", _logMessagePrefix, nameof(RemovePeer));

                if (!_peerMutableList.Contains(peer))
                {
                    peer = AddPeerParticipantIndex(peer);
                }
                DoRemovePeer(peer);
            }
        }

        #region IBusNetworkManager Create methods

        /// <summary>
        /// The public typed overload and the interface overload both go through
        /// DoCreateDataPublisher, so checks and locking are the same for both entry points.
        /// </summary>
        [CLSCompliant(false)]
        public DataPublisher<TTransportType> CreateDataPublisher<TTransportType>(
            DataPublisherConfig config)
            where TTransportType : class, IDataTransportType, new()
        {
            return DoCreateDataPublisher<TTransportType>(config);
        }

        /// <summary>
        /// Explicit implementation; its type parameter inherits the constraints declared on the
        /// interface method, which is what allows the call to DoCreateDataPublisher.
        /// </summary>
        IDataPublisher<TTransportType> IBusNetworkManager.CreateDataPublisher<TTransportType>(
            IDataPublisherConfig config)
        {
            return DoCreateDataPublisher<TTransportType>(config);
        }

        [CLSCompliant(false)]
        public DataSubscriber<TTransportType> CreateDataSubscriber<TTransportType>(
            DataSubscriberConfig<TTransportType> config)
            where TTransportType : class, IDataTransportType, new()
        {
            return DoCreateDataSubscriber(config);
        }

        /// <summary>
        /// Takes the interface config type, which DoCreateDataSubscriber cannot accept, so it
        /// repeats the same disposed, initialized and null checks and constructs the subscriber
        /// directly under the lock.
        /// </summary>
        IDataSubscriber<TTransportType> IBusNetworkManager.CreateDataSubscriber<TTransportType>(
            IDataSubscriberConfig<TTransportType> config)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(CreateDataSubscriber));
            Fence.CheckCallerInitialized(_isInitialized, nameof(CreateDataSubscriber));
            Guard.ArgumentNotNull(config, nameof(config));

            lock (_interfaceLock)
            {
                return new DataSubscriber<TTransportType>(this, config);
            }
        }

        /// <summary>
        /// Replicators have no list in this class; DeleteDataReplicator accordingly disposes any
        /// non-null replicator without a membership check.
        /// </summary>
        [CLSCompliant(false)]
        public DataReplicator<TTransportType> CreateDataReplicator<TTransportType>(
            IDataReplicatorConfig<TTransportType> config)
            where TTransportType : class, IDataTransportType, new()
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(CreateDataReplicator));
            Fence.CheckCallerInitialized(_isInitialized, nameof(CreateDataReplicator));
            Guard.ArgumentNotNull(config, nameof(config));

            lock (_interfaceLock)
            {
                return new DataReplicator<TTransportType>(this, config);
            }
        }

        /// <summary>
        /// Both remote-command publisher overloads share DoCreateRemoteCommandPublisher, and both
        /// subscriber overloads below share DoCreateRemoteCommandSubscriber.
        /// </summary>
        [CLSCompliant(false)]
        public RemoteCommandPublisher<T> CreateRemoteCommandPublisher<T>(RemoteCommandPublisherConfig config)
        {
            return DoCreateRemoteCommandPublisher<T>(config);
        }

        IRemoteCommandPublisher<T> IBusNetworkManager.CreateRemoteCommandPublisher<T>(
            IRemoteCommandPublisherConfig config)
        {
            return DoCreateRemoteCommandPublisher<T>(config);
        }

        [CLSCompliant(false)]
        public RemoteCommandSubscriber<T> CreateRemoteCommandSubscriber<T>(RemoteCommandSubscriberConfig<T> config)
        {
            return DoCreateRemoteCommandSubscriber(config);
        }

        IRemoteCommandSubscriber<T> IBusNetworkManager.CreateRemoteCommandSubscriber<T>(
            IRemoteCommandSubscriberConfig<T> config)
        {
            return DoCreateRemoteCommandSubscriber(config);
        }

        #endregion

        #region IBusNetworkManager Delete methods

        /// <summary>
        /// Membership is checked before taking the lock and throws KeyNotFoundException naming
        /// manager, domain, topic and list, for example "BusNetworkManager pump-1 - DomainId 3 -
        /// Topic Temp: Subscriber not found in DataSubscriberList.". This method only disposes the
        /// subscriber; it does not itself remove it from DataSubscriberList, which is the job of
        /// InternalDeleteDataSubscriber.
        /// </summary>
        public void DeleteDataSubscriber(IBusParticipant subscriber)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DeleteDataSubscriber));
            Fence.CheckCallerInitialized(_isInitialized, nameof(DeleteDataSubscriber));
            Guard.ArgumentNotNull(subscriber, nameof(subscriber));

            if (!_dataSubscriberMutableList.Contains(subscriber))
            {
                const string message =
                    "BusNetworkManager {0} - DomainId {1} - Topic {2}: Subscriber not found in {3}.";
                throw new KeyNotFoundException(string.Format(
                    CultureInfo.InvariantCulture,
                    message,
                    _managerName,
                    _busDomainId,
                    subscriber.TopicName,
                    nameof(DataSubscriberList)));
            }

            lock (_interfaceLock)
            {
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName,
                    new KeyValuePair<string, string>(nameof(subscriber.TopicName), subscriber.TopicName)
                }, "{0}.{1}", _logMessagePrefix, nameof(DeleteDataSubscriber));

                subscriber.Dispose();
            }
        }

        /// <summary>
        /// Same checks as for data subscribers; removal from DataPublisherList and unregistration
        /// from the failover/failback manager are done in InternalDeleteDataPublisher, not here.
        /// </summary>
        public void DeleteDataPublisher(IBusParticipant publisher)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DeleteDataPublisher));
            Fence.CheckCallerInitialized(_isInitialized, nameof(DeleteDataPublisher));
            Guard.ArgumentNotNull(publisher, nameof(publisher));

            if (!_dataPublisherMutableList.Contains(publisher))
            {
                const string message =
                    "BusNetworkManager {0} - DomainId {1} - Topic {2}: Publisher not found in {3}.";
                throw new KeyNotFoundException(string.Format(
                    CultureInfo.InvariantCulture,
                    message,
                    _managerName,
                    _busDomainId,
                    publisher.TopicName,
                    nameof(DataPublisherList)));
            }

            lock (_interfaceLock)
            {
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName,
                    new KeyValuePair<string, string>(nameof(publisher.TopicName), publisher.TopicName)
                }, "{0}.{1}", _logMessagePrefix, nameof(DeleteDataPublisher));

                publisher.Dispose();
            }
        }

        /// <summary>
        /// No list exists for replicators, so any non-null replicator is logged and disposed.
        /// </summary>
        public void DeleteDataReplicator(IBusParticipant replicator)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DeleteDataReplicator));
            Fence.CheckCallerInitialized(_isInitialized, nameof(DeleteDataReplicator));
            Guard.ArgumentNotNull(replicator, nameof(replicator));

            lock (_interfaceLock)
            {
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName,
                    new KeyValuePair<string, string>(nameof(replicator.TopicName), replicator.TopicName)
                }, "{0}.{1}", _logMessagePrefix, nameof(DeleteDataReplicator));

                replicator.Dispose();
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a subscriber not in RemoteCommandSubscriberList;
        /// otherwise it only disposes it.
        /// </summary>
        public void DeleteRemoteCommandSubscriber(IBusParticipant subscriber)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DeleteRemoteCommandSubscriber));
            Fence.CheckCallerInitialized(_isInitialized, nameof(DeleteRemoteCommandSubscriber));
            Guard.ArgumentNotNull(subscriber, nameof(subscriber));

            if (!_remoteCommandSubscriberMutableList.Contains(subscriber))
            {
                const string message =
                    "BusNetworkManager {0} - DomainId {1} - Topic {2}: Subscriber not found in {3}.";
                throw new KeyNotFoundException(string.Format(
                    CultureInfo.InvariantCulture,
                    message,
                    _managerName,
                    _busDomainId,
                    subscriber.TopicName,
                    nameof(RemoteCommandSubscriberList)));
            }

            lock (_interfaceLock)
            {
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName,
                    new KeyValuePair<string, string>(nameof(subscriber.TopicName), subscriber.TopicName)
                }, "{0}.{1}", _logMessagePrefix, nameof(DeleteRemoteCommandSubscriber));

                subscriber.Dispose();
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a publisher not in RemoteCommandPublisherList; list
        /// removal and failover unregistration happen in InternalDeleteRemoteCommandPublisher.
        /// </summary>
        public void DeleteRemoteCommandPublisher(IBusParticipant publisher)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DeleteRemoteCommandPublisher));
            Fence.CheckCallerInitialized(_isInitialized, nameof(DeleteRemoteCommandPublisher));
            Guard.ArgumentNotNull(publisher, nameof(publisher));

            if (!_remoteCommandPublisherMutableList.Contains(publisher))
            {
                const string message =
                    "BusNetworkManager {0} - DomainId {1} - Topic {2}: Publisher not found in {3}.";
                throw new KeyNotFoundException(string.Format(
                    CultureInfo.InvariantCulture,
                    message,
                    _managerName,
                    _busDomainId,
                    publisher.TopicName,
                    nameof(RemoteCommandPublisherList)));
            }

            lock (_interfaceLock)
            {
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName,
                    new KeyValuePair<string, string>(nameof(publisher.TopicName), publisher.TopicName)
                }, "{0}.{1}", _logMessagePrefix, nameof(DeleteRemoteCommandPublisher));

                publisher.Dispose();
            }
        }
        #endregion

        #region IBusNetworkManager Coherency management methods

        /// <summary>
        /// Opens coherent changes on every shared coherent-group publisher in the map;
        /// EndCoherentSet() closes them. Non-masters return silently, and IsMaster throws when
        /// called before Initialize.
        /// </summary>
        public void BeginCoherentSet()
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(BeginCoherentSet));
            Fence.CheckCallerInitialized(_isInitialized, nameof(BeginCoherentSet));

            if(!IsMaster)
            {
                return;
            }

            lock (_interfaceLock)
            {
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName
                }, "{0}.{1}", _logMessagePrefix, nameof(BeginCoherentSet));

                if (_coherentPublishersMap != null)
                {
                    foreach (var publisher in _coherentPublishersMap)
                    {
                        publisher.Value.Object.BeginCoherentChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Same master gate as the parameterless overload; an unknown group name only logs a
        /// warning instead of throwing.
        /// </summary>
        public void BeginCoherentSet(string coherentGroupName)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(BeginCoherentSet));
            Fence.CheckCallerInitialized(_isInitialized, nameof(BeginCoherentSet));
            Guard.ArgumentNotNullOrWhiteSpace(coherentGroupName, nameof(coherentGroupName));

            if(!IsMaster)
            {
                return;
            }

            lock (_interfaceLock)
            {
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName,
                    new KeyValuePair<string, string>(nameof(coherentGroupName), coherentGroupName)
                }, "{0}.{1}", _logMessagePrefix, nameof(BeginCoherentSet));

                // ReSharper disable once PossibleNullReferenceException -- Null-check does not guarantee thread safety
                if (_coherentPublishersMap != null &&
                    _coherentPublishersMap.TryGetValue(coherentGroupName, out var objectTracker))
                {
                    objectTracker.Object.BeginCoherentChanges();
                }
                else
                {
                    _loggingManager?.DefaultLoggingApplicationHandler.Warn(
                        "No coherent group found with the name '{0}'.", new object[] { coherentGroupName });
                }
            }
        }

        /// <summary>
        /// Closes coherent changes on every shared coherent-group publisher; non-masters return
        /// silently, like BeginCoherentSet.
        /// </summary>
        public void EndCoherentSet()
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(EndCoherentSet));
            Fence.CheckCallerInitialized(_isInitialized, nameof(EndCoherentSet));

            if(!IsMaster)
            {
                return;
            }

            lock (_interfaceLock)
            {
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName
                }, "{0}.{1}", _logMessagePrefix, nameof(EndCoherentSet));

                if (_coherentPublishersMap != null)
                {
                    foreach (var publisher in _coherentPublishersMap)
                    {
                        publisher.Value.Object.EndCoherentChanges();
                    }
                }
            }
        }

        /// <summary>
        /// An unknown group name only logs a warning; non-masters return without touching any
        /// publisher.
        /// </summary>
        public void EndCoherentSet(string coherentGroupName)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(EndCoherentSet));
            Fence.CheckCallerInitialized(_isInitialized, nameof(EndCoherentSet));
            Guard.ArgumentNotNullOrWhiteSpace(coherentGroupName, nameof(coherentGroupName));

            if (!IsMaster)
            {
                return;
            }

            lock (_interfaceLock)
            {
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName,
                    new KeyValuePair<string, string>(nameof(coherentGroupName), coherentGroupName)
                }, "{0}.{1}", _logMessagePrefix, nameof(EndCoherentSet));

                if (_coherentPublishersMap != null &&
                    _coherentPublishersMap.TryGetValue(coherentGroupName, out var objectTracker))
                {
                    objectTracker.Object.EndCoherentChanges();
                }
                else
                {
                    _loggingManager?.DefaultLoggingApplicationHandler.Warn(
                        "No coherent group found with the name '{0}'.", new object[] {coherentGroupName});
                }
            }
        }

        #endregion

        #region IBusNetworkManager Threading methods

        /// <summary>
        /// Performs only the disposed and initialized checks and briefly takes the lock; this class
        /// keeps no per-thread state.
        /// </summary>
        public void UnregisterThread()
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(UnregisterThread));
            Fence.CheckCallerInitialized(_isInitialized, nameof(UnregisterThread));

            lock (_interfaceLock)
            {
                // DDS middleware auto-detect calling threads for publishers and subscribers created by 
                // participant or any entities inside
            }
        }

        #endregion

        #region BusNetworkManager internal methods

        /// <summary>
        /// Subtracts one for the terminating zero, so a property value of "2048" gives 2047. A
        /// value that does not parse as an integer falls back to DEFAULT_DDS_MAX_STRING_LENGTH as
        /// it stands.
        /// </summary>
        internal int GetMaxStringSizeFromQos()
        {
            var outMaxStringSizeProperty = _participantQos.Property.Value[DDS_BUILTIN_TYPE_STRING_MAX_SIZE_PROPERTY_NAME];
            var result = int.TryParse(outMaxStringSizeProperty.Value, out var outMaxStringSize)
                ? outMaxStringSize - 1
                : DEFAULT_DDS_MAX_STRING_LENGTH;
            return result;
        }

        /// <summary>
        /// Negative group numbers give an empty sequence. Otherwise each allowed transport is asked
        /// for its receive address for this domain and group, blank answers are dropped and the
        /// rest sorted. The query is deferred, so the transports and domain id read are those
        /// current when the caller enumerates it, not when this method is called.
        /// </summary>
        internal IEnumerable<string> GetMulticastReceiveAddresses(int multicastGroup)
        {
            if (multicastGroup < 0)
            {
                return Enumerable.Empty<string>();
            }

            return _allowedTransportsMutable
                .Select(oneTransport => oneTransport.GetMulticastReceiveAddress(_busDomainId, multicastGroup))
                .Where(oneLocator => !string.IsNullOrWhiteSpace(oneLocator))
                .OrderBy(oneLocator => oneLocator);
        }

        /// <summary>
        /// A publisher already in the list is ignored. A new one is added, initialized, registered
        /// with the failover/failback manager and, when one exists, with the monitoring handler.
        /// The initialized check here comes before the disposed check.
        /// </summary>
        internal void RegisterRemoteCommandPublisher<T>(RemoteCommandPublisher<T> publisher)
        {
            lock (_interfaceLock)
            {
                Fence.CheckCallerInitialized(_isInitialized, nameof(RegisterRemoteCommandPublisher));
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(RegisterRemoteCommandPublisher));

                if (!_remoteCommandPublisherMutableList.Contains(publisher))
                {
                    _remoteCommandPublisherMutableList.Add(publisher);
                    publisher.Initialize();
                    _failoverFailbackManager.RegisterPublisher(publisher);
                    _monitoringHandler?.RegisterPublisher(publisher);
                }
            }
        }
        /// <summary>
        /// Remote-command subscribers are not registered with the failover/failback manager; when
        /// the manager is already connected the new subscriber is enabled at once, otherwise
        /// EnableSubscribers does so at the next connect.
        /// </summary>
        internal void RegisterRemoteCommandSubscriber<T>(RemoteCommandSubscriber<T> subscriber)
        {
            lock (_interfaceLock)
            {
                Fence.CheckCallerInitialized(_isInitialized, nameof(RegisterRemoteCommandSubscriber));
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(RegisterRemoteCommandSubscriber));

                if (!_remoteCommandSubscriberMutableList.Contains(subscriber))
                {
                    _remoteCommandSubscriberMutableList.Add(subscriber);
                    subscriber.Initialize();
                    if (_connectionStatus == ConnectionStatus.Connected)
                    {
                        subscriber.Enable();
                    }

                    _monitoringHandler?.RegisterSubscriber(subscriber);
                }
            }
        }

        /// <summary>
        /// Same steps as RegisterRemoteCommandPublisher: a duplicate is ignored, a new publisher is
        /// added, initialized and registered with the failover and monitoring handlers.
        /// </summary>
        internal void RegisterDataPublisher<TTransportType>(DataPublisher<TTransportType> publisher)
            where TTransportType : class, IDataTransportType, new()
        {
            lock (_interfaceLock)
            {
                Fence.CheckCallerInitialized(_isInitialized, nameof(RegisterDataPublisher));
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(RegisterDataPublisher));

                if (!_dataPublisherMutableList.Contains(publisher))
                {
                    _dataPublisherMutableList.Add(publisher);
                    publisher.Initialize();
                    _failoverFailbackManager.RegisterPublisher(publisher);
                    _monitoringHandler?.RegisterPublisher(publisher);
                }
            }
        }

        /// <summary>
        /// A duplicate is ignored; a new subscriber is initialized and, if the manager is
        /// connected, enabled immediately, then registered with monitoring.
        /// </summary>
        internal void RegisterDataSubscriber<TTransportType>(DataSubscriber<TTransportType> subscriber)
            where TTransportType : class, IDataTransportType, new()
        {
            lock (_interfaceLock)
            {
                Fence.CheckCallerInitialized(_isInitialized, nameof(RegisterDataSubscriber));
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(RegisterDataSubscriber));

                if (!_dataSubscriberMutableList.Contains(subscriber))
                {
                    _dataSubscriberMutableList.Add(subscriber);
                    subscriber.Initialize();
                    if (ConnectionStatus == ConnectionStatus.Connected)
                    {
                        subscriber.Enable();
                    }

                    _monitoringHandler?.RegisterSubscriber(subscriber);
                }
            }
        }

        /// <summary>
        /// Returns the tracker for a coherent group, creating it on the first request with that
        /// caller's factory; later callers share it and their factories are never used. Its delete
        /// callback disposes the DDS publisher and removes the group entry, so the next request for
        /// that group builds a fresh tracker. A null group name throws from the dictionary lookup.
        /// </summary>
        internal ObjectTracker<Publisher> RetrieveCoherentPublisher(string coherentGroup, Func<Publisher> onCreate)
        {
            ObjectTracker<Publisher> objectTracker;
            lock (_interfaceLock)
            {
                if (!_coherentPublishersMap.ContainsKey(coherentGroup))
                {
                    var newObjectTracker = new ObjectTracker<Publisher>(onCreate, pub =>
                    {
                        DeletePublisher(pub, coherentGroup);
                    });
                    _coherentPublishersMap[coherentGroup] = newObjectTracker;
                }
                objectTracker = _coherentPublishersMap[coherentGroup];
            }

            return objectTracker;
        }
        
        internal ObjectTracker<DdsSubscriber> RetrieveSubscriber(AbstractQosProfile qos, string coherentGroup)
        {
            // Without a group name, or when the profile cannot use group presentation, each call
            // gets its own tracker; its delete callback passes a null group, so no map entry is
            // touched.
            if (String.IsNullOrEmpty(coherentGroup) ||
                !qos.canGroupPresentation)
            {
                return new ObjectTracker<DdsSubscriber>(() => CreateSubscriber(qos), sub =>
                {
                    DeleteSubscriber(sub, null);
                });
            }

            ObjectTracker<DdsSubscriber> objectTracker;
            lock (_interfaceLock)
            {
                // Shared subscribers are created from the QoS profile of the first caller for the
                // group; later callers receive the same tracker whatever profile they pass.
                if (!_coherentSubscribersMap.TryGetValue(coherentGroup, out objectTracker))
                {
                    objectTracker = new ObjectTracker<DdsSubscriber>(() => CreateSubscriber(qos), sub =>
                    {
                        DeleteSubscriber(sub, coherentGroup);
                    });
                    _coherentSubscribersMap[coherentGroup] = objectTracker;
                }
            }

            return objectTracker;
        }

        /// <summary>
        /// Topics are shared by name alone: a second request with the same name but another type
        /// receives the existing tracker, whose factory creates the topic with the first type. The
        /// tracker's delete callback disposes the topic and removes the name from the map.
        /// </summary>
        internal ObjectTracker<IAnyTopic> RetrieveTopic(string topicName, Type topicType)
        {
            Guard.ArgumentNotNullOrWhiteSpace(topicName, nameof(topicName));
            Guard.ArgumentNotNull(topicType, nameof(topicType));

            ObjectTracker<IAnyTopic> objectTracker;
            lock (_interfaceLock)
            {
                if (!_topicsMap.TryGetValue(topicName, out objectTracker))
                {
                    objectTracker = new ObjectTracker<IAnyTopic>(() => CreateTopic(topicName, topicType), topic =>
                    {
                        DeleteTopic(topic, topicName);
                    });
                    _topicsMap[topicName] = objectTracker;
                }
            }

            return objectTracker;
        }

        /// <summary>
        /// Uses the DomainParticipant property, so it throws when called before Initialize or after
        /// Dispose; a null result from the participant becomes a BusNetworkException carrying a
        /// sanitized context message.
        /// </summary>
        private IAnyTopic CreateTopic(string topicName, Type topicType)
        {
            var result = DomainParticipant.CreateTopic(topicName, topicType);
            if (result == null)
            {
                var ctx = new DdsExceptionContext(ManagerName, DomainParticipant.DomainId, DomainParticipant, topicName);
                throw new Exception.BusNetworkException(ctx, ctx.GetSanitizedMessage("create_topic"));
            }
            return result;
        }

        /// <summary>
        /// The map entry is removed after the topic is disposed; if disposing throws, the removal
        /// that follows it does not run and the entry stays.
        /// </summary>
        private void DeleteTopic(IAnyTopic t, string topicName)
        {
            _exceptionHandler.WrapAndRethrowDdsExceptions("delete_topic", topicName, () =>
            {
                t.Dispose();
                if (!string.IsNullOrWhiteSpace(topicName))
                {
                    _topicsMap.Remove(topicName);
                }
            });
        }

        /// <summary>
        /// Starts from the profile's subscriber QoS. When the manager has partitions, the profile's
        /// partition list is cleared and replaced by them, for example profile partitions {"A"}
        /// with bus partitions {"B","C"} give {"B","C"}; with no bus partitions the profile's own
        /// partitions are kept.
        /// </summary>
        private DdsSubscriber CreateSubscriber(AbstractQosProfile qos)
        {
            var subscriberQos = qos.GetSubscriberQos();
            
            if (BusPartitions.Count > 0)
            {
                var newPartition = subscriberQos.Partition
                    .With(b => b.Clear())
                    .With(b => b.AddRange(BusPartitions.ToArray()));
                subscriberQos = subscriberQos.WithPartition(newPartition);
            }

            var newSubscriber = new DdsSubscriber(this, subscriberQos);
            return newSubscriber;
        }

        /// <summary>
        /// Disposes the entities contained in the DDS subscriber before the subscriber itself, then
        /// the wrapper; the map entry is removed only for shared subscribers, recognised by a
        /// non-blank group name.
        /// </summary>
        private void DeleteSubscriber(DdsSubscriber subscriber, string coherentGroup)
        {
            _exceptionHandler.WrapAndRethrowDdsExceptions(
                "delete_subscriber",
                subscriber.Subscriber,
                () =>
                {
                    var renlarex = subscriber.Subscriber;
                    renlarex.DisposeContainedEntities();
                    renlarex.Dispose();
                    subscriber.Dispose();
                    if (!string.IsNullOrWhiteSpace(coherentGroup))
                    {
                        _coherentSubscribersMap.Remove(coherentGroup);
                    }
                });
        }

        /// <summary>
        /// Used as the delete callback of coherent-group trackers: contained entities are disposed
        /// first, then the publisher, then the group entry is removed when a group name is given.
        /// </summary>
        internal void DeletePublisher(Publisher publisher, string coherentGroup)
        {
            _exceptionHandler.WrapAndRethrowDdsExceptions("delete_publisher",
                _managerName,
                _busDomainId,
                _domainParticipant,
                () =>
                {
                    publisher.DisposeContainedEntities();
                    publisher.Dispose();
                    if (!string.IsNullOrWhiteSpace(coherentGroup))
                    {
                        _coherentPublishersMap.Remove(coherentGroup);
                    }
                });
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Forwards unchanged to OnBusNetworkError; RelayOnBusNetworkErrorDetected below does the
        /// same and is the handler this class attaches to its own helpers.
        /// </summary>
        internal void GenericListenerOnBusNetworkErrorDetected(object sender, BusNetworkErrorEventArgs busNetworkErrorEventArgs)
        {
            OnBusNetworkError(busNetworkErrorEventArgs);
        }

        internal void RelayOnBusNetworkErrorDetected(object sender, BusNetworkErrorEventArgs busNetworkErrorEventArgs)
        {
            OnBusNetworkError(busNetworkErrorEventArgs);
        }
        #endregion

        #region AbstractPublisher friend methods
        // For publisher class internal call only
        internal void InternalDeleteRemoteCommandPublisher(AbstractPublisher publisher)
        {
            // Returns without touching the list once disposed; because Dispose sets _disposed
            // last, calls arriving while Dispose is still running do update the list. A
            // remote-command publisher is unregistered from the failover/failback manager but,
            // unlike a data publisher, not deinitialized here.
            lock (_interfaceLock)
            {
                if (_disposed)
                {
                    return;
                }

                _remoteCommandPublisherMutableList.Remove(publisher);
                
                if (publisher != null)
                {
                    _failoverFailbackManager.UnregisterPublisher(publisher);
                }
            }
        }

        // For subscriber class internal call only
        internal void InternalDeleteRemoteCommandSubscriber(AbstractSubscriber subscriber)
        {
            // Only removes the subscriber from its list; subscribers hold no failover registration
            // to undo.
            lock (_interfaceLock)
            {
                if (_disposed)
                {
                    return;
                }

                _remoteCommandSubscriberMutableList.Remove(subscriber);
            }
        }

        // For publisher class internal call only
        internal void InternalDeleteDataPublisher(AbstractPublisher publisher)
        {
            // Removes the publisher, deinitializes it and unregisters it from the
            // failover/failback manager; a null argument only attempts the list removal.
            lock (_interfaceLock)
            {
                if (_disposed)
                {
                    return;
                }

                _dataPublisherMutableList.Remove(publisher);
                
                if (publisher != null)
                {
                    publisher.DeInitialize();
                    _failoverFailbackManager.UnregisterPublisher(publisher);
                }
            }
        }

        // For subscriber class internal call only
        internal void InternalDeleteDataSubscriber(AbstractSubscriber subscriber)
        {
            // Only removes the subscriber from its list, and nothing at all once disposed.
            lock (_interfaceLock)
            {
                if (_disposed)
                {
                    return;
                }

                _dataSubscriberMutableList.Remove(subscriber);
            }
        }

        /// <summary>
        /// Works as a toggle per sample, deletion flag and publisher: if an equal entry is already
        /// cached it is removed, otherwise a new entry is added with its time and write parameters.
        /// Worked example: two identical calls leave no entry, three leave one. Samples are
        /// compared with Equals. Exceptions are logged and not rethrown.
        /// </summary>
        internal void UpdateFailoverCache(AbstractPublisher publisher, object sample, bool isDeleted, 
                                          DateTime dateTime, WriteParams wParams)
        {
            lock (_failoverCacheLock)
            {
                try
                {
                    var findSample = _failoverCache.Find(m => m.Sample.Equals(sample) && 
                                                         m.IsDeleted == isDeleted &&
                                                         m.DataPublisher == publisher);

                    if (findSample != null)
                    {
                        _failoverCache.Remove(findSample);
                    }
                    else
                    {
                        _failoverCache.Add(new FailoverCacheSample
                        {
                            DataPublisher = publisher,
                            IsDeleted = isDeleted,
                            Sample = sample,
                            DateTime = dateTime,
                            WParams = wParams
                        });
                    }
                }
                catch (System.Exception e)
                {
                    _loggingManager.DefaultLoggingApplicationHandler.Error(
                        "FO Cache - Update failover cache exception: {0}", e.ToString());
                }
            }
        }

        /// <summary>
        /// Replays the cache inside coherent sets: coherent changes are begun on each distinct DDS
        /// publisher, samples are replayed oldest first, and the sets are then ended. Only samples
        /// younger than _livelinessTopicPeriod and without write parameters are replayed; a
        /// deletion disposes the instance when the writer still knows it, anything else is written
        /// again. A failing sample is logged and does not stop the rest. The finally block empties
        /// the cache whether the replay succeeded or not.
        /// </summary>
        internal void RepublishFailoverCache()
        {
            // Taken once, so every sample is aged against the moment the replay started; with a
            // 3100 ms period, a sample cached 5 s earlier is skipped.
            var now = DateTime.Now;
            try
            {
                lock (_failoverCacheLock)
                {
                    if (_failoverCache.Count > 0)
                    {
                        ILoggingTraceHandle traceHandle =
                            _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Start(
                                new List<KeyValuePair<string, string>>() { _logBusNetworkManagerName }, "{0}.{1}.Total samples, {2}",
                                _logMessagePrefix, nameof(RepublishFailoverCache), _failoverCache.Count);

                        // Keyed on the DDS publisher's instance handle, so the begin and end loops
                        // below act once per entry of this list rather than once per cached
                        // sample.
                        var coherentFailoverCache = EnumerableExtensions
                            .DistinctBy(_failoverCache, f => f.DataPublisher?.DdsPublisher?.InstanceHandle).ToList();

                        foreach (var sample in coherentFailoverCache)
                        {
                            Publisher pub = sample.DataPublisher?.DdsPublisher;
                            // Entries whose publisher has no DDS publisher are skipped for the
                            // coherent calls.
                            if (pub == null) continue;

                            var hPub = pub.InstanceHandle;
                            _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>() { _logBusNetworkManagerName },
                                    "{0}.{1}.Publisher: {2} begin coherent set.", _logMessagePrefix,
                                    nameof(RepublishFailoverCache), hPub);
                            pub.BeginCoherentChanges();
                        }

                        foreach (var sample in _failoverCache.OrderBy(s => s.DateTime).ToList())
                        {
                            try
                            {
                                // Samples cached with write parameters are never replayed,
                                // whatever their age.
                                if ((now - sample.DateTime) <= _livelinessTopicPeriod &&
                                    sample.WParams == null)
                                {
                                    if (sample.IsDeleted)
                                    {
                                        var handle = sample.DataPublisher.DdsDataWriterUntyped.LookupInstanceUntyped(
                                            sample.Sample);
                                        // A nil handle means the writer no longer knows the
                                        // instance, so there is nothing to dispose.
                                        if (!handle.IsNil())
                                        {
                                            sample.DataPublisher.DdsDataWriterUntyped.DisposeInstance(ref handle);
                                        }
                                    }
                                    else
                                    {
                                        sample.DataPublisher?.DdsDataWriterUntyped.WriteUntyped(sample.Sample);
                                    }
                                }
                            }
                            catch (System.Exception e)
                            {
                                _loggingManager?.DefaultLoggingApplicationHandler.Error(
                                        "FO Cache - Sample republication exception: {0}", e.ToString());
                            }
                        }

                        foreach (var sample in coherentFailoverCache)
                        {
                            Publisher pub = sample.DataPublisher?.DdsPublisher;
                            if (pub == null) continue;

                            var hPub = pub.InstanceHandle;
                            _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(new List<KeyValuePair<string, string>>() { _logBusNetworkManagerName },
                                    "{0}.{1}.Publisher: {2} end coherent set.", _logMessagePrefix,
                                    nameof(RepublishFailoverCache), hPub);
                            pub.EndCoherentChanges();
                        }
                        _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Stop(traceHandle);
                    }
                }
            }
            finally
            {
                // Runs after the lock has been released, at the end of every call.
                _failoverCache.Clear();
            }
        }
        #endregion

        #region private methods

        // Method used to retrieve default transport list in case the settings list is empty.
        private static IEnumerable<TransportSettingsBase> GetDefaultTransports()
        {
            // Used when the parameters list no transports and by InitializeAllowedTransports; each
            // enumeration yields new instances of UDP over IPv4 and shared memory.
            yield return new UdpOverIPv4Transport();
            yield return new SharedMemoryTransport();
        }

        /// <summary>
        /// Throws for a domain id outside 0..166, a stratum outside -1..100, a null partition list
        /// or null partition, a partition with non-printable characters or an invalid expression,
        /// and partitions whose combined length exceeds the participant QoS limit, where "abc" and
        /// "de" count as 5. Authorization properties and partitions together must also fit the
        /// participant user data length, as measured by InventoryManager. A blank manager name is
        /// replaced with a GUID string, so the parameters are modified as well as checked.
        /// </summary>
        private void BusConnectionParametersGuards(BusConnectionParameters parameters)
        {
            Guard.ArgumentNotLowerThan(parameters.BusDomainId, 0, nameof(parameters.BusDomainId));
            Guard.ArgumentNotGreaterThan(parameters.BusDomainId, 166,
                nameof(parameters.BusDomainId));
            Guard.ArgumentNotLowerThan(parameters.FailoverStratum, -1, nameof(parameters.FailoverStratum));
            Guard.ArgumentNotGreaterThan(parameters.FailoverStratum, 100, nameof(parameters.FailoverStratum));

            Guard.ArgumentNotNull(parameters.BusPartitions, nameof(parameters.BusPartitions));

            // A GUID string consists of hex digits and dashes, so a generated name would also
            // satisfy MANAGER_NAME_VALIDATION.
            if (string.IsNullOrWhiteSpace(parameters.BusManagerName))
            {
                parameters.BusManagerName = Guid.NewGuid().ToString();
            }
            else
            {
                Guard.ArgumentIsRegexMatch(parameters.BusManagerName, MANAGER_NAME_VALIDATION, nameof(parameters.BusManagerName));
            }

            // All partitions are checked for null before any length is summed, so the summing loop
            // below can read Length safely.
            foreach (var partition in parameters.BusPartitions)
            {
                Guard.ArgumentNotNull(partition, nameof(partition));
            }

            var partitionsLength = 0;
            foreach (var partition in parameters.BusPartitions)
            {
                partitionsLength += partition.Length;
                // Encoding is checked before grammar, so a partition with a non-ASCII character
                // reports the encoding rule first.
                Guard.ArgumentIsRegexMatch(partition, VALID_PARTITION_ENCODING, nameof(partition));
                Guard.ArgumentIsRegexMatch(partition, VALID_PARTITION_EXPRESSION, nameof(partition));
            }

            if (partitionsLength > DomainParticipantQos.ResourceLimits.MaxPartitionCumulativeCharacters)
            {
                throw new ArgumentOutOfRangeException(nameof(parameters),
                    "Cumulative characters count of the Bus Network Ids is too big for the underlying technology's current resource settings.");
            }

            var authorizationDictionary = parameters.AuthorizationProperties as Dictionary<string, string>
                ?? new Dictionary<string, string>();

            var partitionsList = parameters.BusPartitions as List<string> ?? parameters.BusPartitions.ToList();

            if (InventoryManager.GetUserDataBytesCount(authorizationDictionary, partitionsList) >
                DomainParticipantQos.ResourceLimits.ParticipantUserDataMaxLength)
            {
                throw new ArgumentOutOfRangeException(nameof(parameters),
                    "Custom properties data too large for the available user data allocation.");
            }

            // Transport-related verifications
            if (!parameters.AllowedTransports.IsNullOrEmpty())
            {
                // With an explicit transport list, at least one transport must be used for
                // discovery, and at most one UDP transport, IPv4 or IPv6, may combine multicast
                // support with discovery. A null or empty list skips these checks because the
                // defaults are used instead.
                if (parameters.AllowedTransports.All(oneTransport => !oneTransport.UsedForDiscovery))
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                        "No transport is configured for discovery, this {0} will not reach out to other managers.",
                        nameof(BusNetworkManager)));
                }

                bool hasMulticastDiscovery(TransportSettingsBase x)
                {
                    return x is UdpOverIPv4Transport {HasMulticastSupport: true, UsedForDiscovery: true} or
                           UdpOverIPv6Transport {HasMulticastSupport: true, UsedForDiscovery: true};
                }

                if (parameters.AllowedTransports.Count(hasMulticastDiscovery) > 1)
                {
                    throw new InvalidOperationException("Cannot use more than one transport with multicast discovery");
                }
            }
            
            // The monitoring domain is range-checked only when monitoring is enabled; otherwise
            // its value is ignored.
            if (parameters.EnableMonitoring)
            {
                Guard.ArgumentNotLowerThan(parameters.MonitoringDomainId, 0, nameof(parameters.MonitoringDomainId));
                Guard.ArgumentNotGreaterThan(parameters.MonitoringDomainId, 166,
                    nameof(parameters.MonitoringDomainId));
            }
        }

        /// <summary>
        /// Builds everything in dependency order: the parameters are stored first, the participant
        /// is created from the QoS they produce, the inventory and partition matcher are attached
        /// to it, and only then is the participant enabled; the failover/failback manager is built
        /// after enabling. Finally the cache age limit is derived from the liveliness lease of the
        /// role's profile.
        /// </summary>
        private void DoInitialize(BusConnectionParameters parameters)
        {
            lock (_interfaceLock)
            {
                _logBusNetworkManagerName = new KeyValuePair<string, string>("ManagerName", parameters.BusManagerName);
                var logList = new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName
                };

                _loggingManager.CalviliaFrameworkLoggingTraceHandler.Message(logList, "{0}.{1}", _logMessagePrefix, nameof(Initialize));

                InitializeConnectionParameters(parameters);

                InitializeParticipant();

                InitializeInventory();

                _partitionMatcher = new PartitionMatcher(_busPartitionsMutable);

                // Errors from enabling go through the exception handler; in debug mode the network
                // capture is started right after enabling, named after the manager and the current
                // tick count.
                _exceptionHandler.WrapAndRethrowDdsExceptions("enable",
                        _managerName,
                        _busDomainId,
                        _domainParticipant,
                        () =>
                        {
                            _domainParticipant.Enable();
                            if (_isDebugMode)
                                _networkCapture = NetworkCaptureHandler.Start(_domainParticipant, $"{_managerName}_{DateTime.Now.Ticks}");
                        });
                
                InitializeFailOverFailBack();

                // The profile name contains the role, so role "Pump" reads the writer QoS of
                // "CalviliaLiveliness-Pump".
                var livelinessProfileName = string.Format(CultureInfo.InvariantCulture, "CalviliaLiveliness-{0}", _roleName);
                var livelinessWriterQos = QosParser.CreateLivelinessQosProfile().GetDataWriterQos(livelinessProfileName);
                // Lease converted to milliseconds, doubled and increased by PERIOD_MARGIN: a lease
                // of 1 s and 500000000 ns gives 1000 + 500 = 1500, then 3000, then 3100 ms.
                var periodMilliseconds = livelinessWriterQos.Liveliness.LeaseDuration.Seconds * 1000;
                periodMilliseconds += (int)(livelinessWriterQos.Liveliness.LeaseDuration.Nanoseconds / 1000000u);
                periodMilliseconds *= 2;
                periodMilliseconds += PERIOD_MARGIN; // Some extra in milliseconds for process latency
                _livelinessTopicPeriod = TimeSpan.FromMilliseconds(periodMilliseconds);
            }
        }

        /// <summary>
        /// The participant is told to remove the peer only if the string was in the peer list; the
        /// participant can be null while the manager is being rebuilt, hence the null-conditional
        /// call.
        /// </summary>
        private void DoRemovePeer(string peer)
        {
            if (_peerMutableList.Remove(peer))
            {
                _domainParticipant?.RemovePeer(peer);
            }
        }

        /// <summary>
        /// Runs before the participant exists, so everything it configures goes into
        /// _participantQos. Failover support needs a stratum of zero or more and a non-blank role,
        /// so stratum 2 with role "" disables it, and the cleanup timer follows that flag.
        /// Interfaces and transports are written next; each initial peer is then normalised by
        /// AddPeerParticipantIndex, added to the discovery initial peers if absent, and appended to
        /// the peer list.
        /// </summary>
        private void InitializeConnectionParameters(BusConnectionParameters parameters)
        {
            _managerName = parameters.BusManagerName;
            _roleName = parameters.BusManagerRoleName;
            _busDomainId = parameters.BusDomainId;

            // A new list and wrapper are created on each call, so wrappers returned earlier by
            // BusPartitions keep showing the previous partitions.
            _busPartitionsMutable = new List<string>(parameters.BusPartitions);
            _readonlyBusPartitions = new ReadOnlyCollection<string>(_busPartitionsMutable);

            Dictionary<string, string> generalParticipantPropertiesCopy;
            if (parameters.AuthorizationProperties != null)
            {
                generalParticipantPropertiesCopy = new Dictionary<string, string>(parameters.AuthorizationProperties);
            }
            else
            {
                generalParticipantPropertiesCopy = new Dictionary<string, string>();
            }

            _authorizationProperties = new ReadOnlyDictionary<string, string>(generalParticipantPropertiesCopy);

            _failoverStratum = parameters.FailoverStratum;
            _failoverSupport = (_failoverStratum >= 0) && !string.IsNullOrWhiteSpace(_roleName);
            _failoverFailbackMode = parameters.FailoverFailbackMode;
            _cleanupSampleCacheTimer.Enabled = _failoverSupport;

            DoSetAllowNetworkInterfaces(parameters.AllowedNetworkInterfacesUDPv4, parameters.AllowedNetworkInterfacesUDPv6,
                                        parameters.AllowedNetworkInterfacesUDPv4WAN);

            // A null or empty list means the defaults; in either case the list is diffed against
            // the defaults that InitializeAllowedTransports has already written into the QoS.
            DoSetAllowedTransports(parameters.AllowedTransports.IsNullOrEmpty() ? 
                                   GetDefaultTransports().ToList() : parameters.AllowedTransports);
            
            foreach (var peer0 in parameters.InitialPeers)
            {
                var peer = AddPeerParticipantIndex(peer0);

                // A peer already among the discovery initial peers is not added there again, but
                // the peer list receives it regardless.
                if (!_participantQos.Discovery.InitialPeers.Contains(peer))
                {
                    var newDiscovery = _participantQos.Discovery.With(b =>
                    {
                        b.InitialPeers.Add(peer);
                    });
                    _participantQos = _participantQos.WithDiscovery(newDiscovery);
                }
                _peerMutableList.Add(peer);
            }

            // Debug mode turns capturing on here; the capture itself starts once the participant
            // is enabled in DoInitialize.
            _isDebugMode = parameters.IsDebugMode;
            if (_isDebugMode)
            {
                NetworkCaptureHandler.Enable();
            }
        }

        /// <summary>
        /// Joins the non-blank names for each transport with commas, so {"eth0", " ", "eth1"} gives
        /// "eth0,eth1", and writes each joined value to its participant property. An empty result
        /// leaves that property as the QoS already had it.
        /// </summary>
        private void DoSetAllowNetworkInterfaces(ICollection<string> allowedNetworkInterfacesUdpV4,
                                                 ICollection<string> allowedNetworkInterfacesUdpV6,
                                                 ICollection<string> allowedNetworkInterfacesUdpV4Wan)
        {
            var valueUdpV4 = new StringBuilder();
            foreach (var str in allowedNetworkInterfacesUdpV4.Where(s => !string.IsNullOrWhiteSpace(s)))
            {
                if (valueUdpV4.Length > 0) valueUdpV4.Append(',');
                valueUdpV4.Append(str);
            }

            var valueUdpV6 = new StringBuilder();
            foreach (var str in allowedNetworkInterfacesUdpV6.Where(s => !string.IsNullOrWhiteSpace(s)))
            {
                if (valueUdpV6.Length > 0) valueUdpV6.Append(',');
                valueUdpV6.Append(str);
            }

            var valueUdpV4Wan = new StringBuilder();
            foreach (var str in allowedNetworkInterfacesUdpV4Wan.Where(s => !string.IsNullOrWhiteSpace(s)))
            {
                if (valueUdpV4Wan.Length > 0) valueUdpV4Wan.Append(',');
                valueUdpV4Wan.Append(str);
            }

            var p = _participantQos.Property;
            if (valueUdpV4.Length > 0)
            {
                p = p.With(
                    b => b[DDS_ALLOW_INTERFACES_UDPV4_PROPERTY_NAME] = valueUdpV4.ToString());
            }

            if (valueUdpV6.Length > 0)
            {
                p = p.With(
                    b => b[DDS_ALLOW_INTERFACES_UDPV6_PROPERTY_NAME] = valueUdpV6.ToString());
            }

            if (valueUdpV4Wan.Length > 0)
            {
                p = p.With(b =>
                    b[DDS_ALLOW_INTERFACES_UDPV4_WAN_PROPERTY_NAME] = valueUdpV4Wan.ToString());
            }

            _participantQos = _participantQos.WithProperty(p);
        }

        /// <summary>
        /// Applies the factory QoS before creating the participant, then attaches the participant
        /// topic handler, which uses PeerAcceptanceDelegate to accept or reject remote managers and
        /// ParticipantDataUpdatedDelegate to feed the inventory.
        /// </summary>
        private void InitializeParticipant()
        {
            _exceptionHandler.WrapAndRethrowDdsExceptions("Domain Factory set qos", _managerName, () =>
            {
                _domainParticipantFactory.Qos = _participantFactoryQos;
            });

            _domainParticipant = CreateDomainParticipant(_busDomainId);

            _participantTopicListener = new ParticipantTopicHandler(_loggingManager, _managerName, _domainParticipant,
                PeerAcceptanceDelegate, ParticipantDataUpdatedDelegate);
        }

        /// <summary>
        /// Ignored while the inventory manager does not exist.
        /// </summary>
        private void ParticipantDataUpdatedDelegate(CalviliaSampleInfo sampleInfo, ParticipantBuiltinTopicData sample, SerializedBusNetworkManagerMetadata peerMetada)
        {
            _inventoryManager?.OnParticipantDataUpdated(sampleInfo, sample, peerMetada);
        }

        private void InitializeParticipantQos(BusConnectionParameters parameters)
        {
            string qosUrl;
            var calviliaAssembly = Assembly.GetExecutingAssembly();

            try
            {
                var packageStream = calviliaAssembly.GetManifestResourceStream(
                    "DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS.CalviliaQosLibrary.xml");

                // A missing resource throws InvalidOperationException directly; only
                // ArgumentException is routed through CaptureAsErrorAndShield by the catch below.
                if (packageStream == null)
                {
                    throw new InvalidOperationException("Cannot find the resources QoS library");
                }

                using (var reader = new StreamReader(packageStream))
                {
                    var qosLibraryFile = reader.ReadToEnd();

                    // Every occurrence of "MediumFlow" in the XML text is replaced, so the chosen
                    // controller name applies wherever the library refers to it.
                    switch (parameters.FlowController)
                    {
                        case FlowController.FastFlow:
                            qosLibraryFile = qosLibraryFile.Replace("MediumFlow", "FastFlow");
                            break;
                        case FlowController.SlowFlow:
                            qosLibraryFile = qosLibraryFile.Replace("MediumFlow", "SlowFlow");
                            break;
                    }

                    qosUrl = string.Format(CultureInfo.InvariantCulture,
                        "str://\"{0}\"", qosLibraryFile);
                }
            }
            catch (ArgumentException e)
            {
                throw _exceptionHandler.CaptureAsErrorAndShield("Get the resources QoS library", e);
            }

            var providerParams = QosProvider.Default.ProviderParams;

            // A previous copy of the library is recognised by its opening qos_library tag and
            // removed, so repeated initialisations keep exactly one copy, inserted at index 0.
            var currentLibrary =
                providerParams.UrlProfile.Find(p => p.Contains("<qos_library name=\"CalviliaQosLibrary\">"));
            if (!string.IsNullOrWhiteSpace(currentLibrary))
            {
                providerParams = providerParams.With(b => b.UrlProfile.Remove(currentLibrary));
            }
            providerParams = providerParams.With(b => b.UrlProfile.Insert(0, qosUrl));

            var calviliaAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (calviliaAssemblyPath == null)
            {
                throw new InvalidOperationException("Cannot get the executing assembly location");
            }

            // An optional CalviliaCustomQos.xml next to the assembly is appended once. IO and
            // access failures are reported through the exception handler.
            var calviliaCustomQosFile = Path.Combine(calviliaAssemblyPath, "CalviliaCustomQos.xml");
            if (File.Exists(calviliaCustomQosFile))
            {
                try
                {
                    var calviliaCustomQosSettings = File.ReadAllText(calviliaCustomQosFile);
                    string customQosUri = $"str://\"{calviliaCustomQosSettings}\"";

                    // The comparison is on the whole inline URL, so an unchanged custom file is
                    // not added twice, while edited content is appended as a further entry.
                    if (!providerParams.UrlProfile.Contains(customQosUri))
                    {
                        providerParams = providerParams.With(b => b.UrlProfile.Add(customQosUri));
                        _loggingManager.DefaultLoggingApplicationHandler.Info("Custom QoS file loaded");
                    }
                }
                catch (IOException e)
                {
                    throw _exceptionHandler.CaptureAsErrorAndShield("Cannot open custom QoS file", e);
                }
                catch (UnauthorizedAccessException e)
                {
                    throw _exceptionHandler.CaptureAsErrorAndShield("Cannot open custom QoS file", e);
                }
            }
            else
            {
                _loggingManager.CalviliaFrameworkLoggingTraceHandler.Message("No custom QoS file");
            }

            QosProvider.SetDefaultProviderParams(providerParams);

            // The monitoring QoS library constant holds the same library name as the embedded
            // library; a profile named CustomDefaultQosProfile, if defined, takes precedence over
            // DefaultQosProfile.
            QosProvider.Default.DefaultLibrary = RENLAREX_MONITORING_QOS_LIBRARY_VALUE;
            if (QosParser.HasCustomQosProfile("CustomDefaultQosProfile"))
            {
                QosProvider.Default.DefaultProfile = "CustomDefaultQosProfile";
            }
            else
            {
                QosProvider.Default.DefaultProfile = "DefaultQosProfile";
            }

            _participantFactoryQos = DomainParticipantFactory.Instance.Qos.WithResourceLimits(
                new SystemResourceLimits(4096));

            _exceptionHandler.WrapAndRethrowDdsExceptions("Set domain participant factory QoS", _managerName, () =>
            {
                _domainParticipantFactory.Qos = _participantFactoryQos;
            });

            // Read after the provider has been configured, so the participant QoS reflects the
            // embedded library, the custom file and the selected default profile.
            _participantQos = QosProvider.Default.GetDomainParticipantQos();
        }

        /// <summary>
        /// With monitoring on, writes the five monitoring properties, the domain id as an
        /// invariant-culture number; with monitoring off, removes all five, so none of them remain
        /// in the participant QoS from a profile or an earlier configuration.
        /// </summary>
        private void InitializeMonitoringQos(BusConnectionParameters parameters)
        {
            if (parameters.EnableMonitoring)
            {
                var monitoringProperty = _participantQos.Property.With(b => b[RENLAREX_MONITORING_LIBRARY_NAME] = RENLAREX_MONITORING_LIBRARY_VALUE)
                    .With(b => b[RENLAREX_MONITORING_CREATE_FUNCTION_NAME] = RENLAREX_MONITORING_CREATE_FUNCTION_VALUE)
                    .With(b => b[RENLAREX_MONITORING_QOS_LIBRARY_NAME] = RENLAREX_MONITORING_QOS_LIBRARY_VALUE)
                    .With(b => b[RENLAREX_MONITORING_QOS_PROFILE_NAME] = RENLAREX_MONITORING_QOS_PROFILE_VALUE)
                    .With(b => b[RENLAREX_MONITORING_DOMAIN_ID_NAME] = parameters.MonitoringDomainId.ToString(CultureInfo.InvariantCulture));

                _participantQos = _participantQos.WithProperty(monitoringProperty);
            }
            else
            {
                var monitoringProperty =
                    _participantQos.Property.With(b => b.Remove(RENLAREX_MONITORING_LIBRARY_NAME))
                    .With(b => b.Remove(RENLAREX_MONITORING_CREATE_FUNCTION_NAME))
                    .With(b => b.Remove(RENLAREX_MONITORING_QOS_LIBRARY_NAME))
                    .With(b => b.Remove(RENLAREX_MONITORING_QOS_PROFILE_NAME))
                    .With(b => b.Remove(RENLAREX_MONITORING_DOMAIN_ID_NAME));

                _participantQos = _participantQos.WithProperty(monitoringProperty);
            }
        }

        /// <summary>
        /// Handlers are attached before Initialize, so presence changes and errors raised from
        /// Initialize onwards are relayed.
        /// </summary>
        private void InitializeInventory()
        {
            _inventoryManager = new InventoryManager(_loggingManager, _managerName);
            _inventoryManager.BusPresenceChanged += ParticipantTopicListenerOnBusPresenceChanged;
            _inventoryManager.BusNetworkErrorDetected += RelayOnBusNetworkErrorDetected;
            _inventoryManager.Initialize(_domainParticipant, _participantQos, _busPartitionsMutable, _authorizationProperties);
        }

        /// <summary>
        /// With failover support, the liveliness handler is reused if it exists or created, then
        /// initialized with the participant, both liveliness profiles, the stratum and the
        /// partitions, and the manager class is chosen from the mode. Without support the
        /// liveliness handler is dropped and the no-failover manager is used. Afterwards the
        /// manager's events are attached and it is initialized with the domain id and the
        /// liveliness handler, which may be null.
        /// </summary>
        private void InitializeFailOverFailBack()
        {
            if (_failoverSupport)
            {
                if (_livelinessTopicHandler == null)
                {
                    _livelinessTopicHandler = new LivelinessTopicHandler(_exceptionHandler, _loggingManager, _managerName, _roleName);
                }
                _livelinessTopicHandler.Initialize(_domainParticipant, _qosParser.CreateLivelinessQosProfile(), _qosParser.CreateLivelinessInfoQosProfile(),
                                                   _failoverStratum, _busPartitionsMutable);
                switch (_failoverFailbackMode)
                {
                    case FailoverFailbackMode.AutomaticFailoverAutomaticFailback:
                        _failoverFailbackManager = new AutoFailoverAutoFailbackManager(this, _managerName);
                        break;
                    case FailoverFailbackMode.AutomaticFailoverManualFailback:
                        _failoverFailbackManager = new AutoFailoverManualFailbackManager(this, _managerName);
                        break;
                    // Active/standby: the standby becomes master only through an explicit takeover.
                    case FailoverFailbackMode.ManualFailoverManualFailback:
                    case FailoverFailbackMode.ActiveStandBy:
                        _failoverFailbackManager = new ManualFailoverManualFailbackManager(this, _managerName);
                        break;
                    // Undefined gets the no-failover manager even though failover support is on.
                    case FailoverFailbackMode.Undefined:
                        _failoverFailbackManager = new NoFailoverFailbackManager();
                        break;
                }
            } else {
                _livelinessTopicHandler = null;
                _failoverFailbackManager = new NoFailoverFailbackManager();
            }
            _failoverFailbackManager.FailbackPerformed += FailoverFailbackManagerOnFailbackPerformed;
            _failoverFailbackManager.FailoverPerformed += FailoverFailbackManagerOnFailoverPerformed;
            _failoverFailbackManager.BusNetworkErrorDetected += RelayOnBusNetworkErrorDetected;
            _failoverFailbackManager.Initialize(_busDomainId, _livelinessTopicHandler);
        }

        /// <summary>
        /// Data publishers are handled before remote-command publishers; each is initialized and
        /// then registered with the failover/failback manager and the monitoring handler, used
        /// after Disconnect and parameter updates.
        /// </summary>
        private void InitializePublishers()
        {
            foreach (var publisher in _dataPublisherMutableList)
            {
                publisher.Initialize();
                _failoverFailbackManager.RegisterPublisher(publisher);
                _monitoringHandler?.RegisterPublisher(publisher);
            }
            foreach (var publisher in _remoteCommandPublisherMutableList)
            {
                publisher.Initialize();
                _failoverFailbackManager.RegisterPublisher(publisher);
                _monitoringHandler?.RegisterPublisher(publisher);
            }
        }

        /// <summary>
        /// Remote-command subscribers are handled before data subscribers; subscribers are only
        /// registered with monitoring, never with the failover/failback manager.
        /// </summary>
        private void InitializeSubscribers()
        {
            foreach (var subscriber in _remoteCommandSubscriberMutableList)
            {
                subscriber.Initialize();
                _monitoringHandler?.RegisterSubscriber(subscriber);
            }
            foreach (var subscriber in _dataSubscriberMutableList)
            {
                subscriber.Initialize();
                _monitoringHandler?.RegisterSubscriber(subscriber);
            }
        }

        /// <summary>
        /// The pattern matches any string, because every part of it is optional. Descriptors
        /// starting with lowercase "rtps" and those with a non-zero leading "n@" index are returned
        /// unchanged; all others get "9@" prepended. Worked examples: "3@host" stays "3@host",
        /// "host" becomes "9@host". An index of 0 is treated as missing.
        /// </summary>
        private string AddPeerParticipantIndex(string peer)
        {
            var peerString = peer;
            var match = _participantIndexRegex.Match(peer);
            if (match.Success)
            {
                if (match.Groups["rtps"].Success)
                {
                    peerString = peer;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(match.Groups["partIndex"].Value) ||
                        !int.TryParse(match.Groups["partIndex"].Value, out var partIndex) || (partIndex == 0))
                    {
                        peerString = $"9@{peer}";
                    }
                }
            }
            return peerString;
        }
        #endregion

        #region private lifecycle methods
        /// <summary>
        /// Remote-command subscribers are enabled before data subscribers.
        /// </summary>
        private void EnableSubscribers()
        {
            foreach (var subscriber in _remoteCommandSubscriberMutableList)
            {
                subscriber.Enable();
            }

            foreach (var subscriber in _dataSubscriberMutableList)
            {
                subscriber.Enable();
            }
        }

        /// <summary>
        /// Each DDS publisher is enabled before its writer, since a DDS entity cannot be enabled
        /// while the entity that created it is still disabled; remote-command publishers come
        /// before data publishers.
        /// </summary>
        private void EnablePublishers()
        {
            foreach (var publisher in _remoteCommandPublisherMutableList)
            {
                publisher.DdsPublisher.Enable();

                publisher.DdsDataWriterUntyped.Enable();
            }

            foreach (var publisher in _dataPublisherMutableList)
            {
                publisher.DdsPublisher.Enable();

                publisher.DdsDataWriterUntyped.Enable();
            }
        }

        /// <summary>
        /// Called from Connect with the lock held. When already connected it only traces; otherwise
        /// it enables publishers, subscribers, inventory, the liveliness handler when present and
        /// the failover/failback manager, then sets and announces Connected.
        /// </summary>
        private void DoConnect()
        {
            var logList = new List<KeyValuePair<string, string>>
            {
                _logBusNetworkManagerName,
                new KeyValuePair<string, string>(nameof(BusDomainId), _busDomainId.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>(nameof(BusPartitions), string.Join(";", _busPartitionsMutable))
            };

            ILoggingTraceHandle traceHandle =
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Start(logList, "{0}.{1}", _logMessagePrefix, nameof(DoConnect));

            if (_connectionStatus != ConnectionStatus.Connected)
            {
                // Order is important: publishers are enabled before subscribers
                EnablePublishers();
                EnableSubscribers();

                _inventoryManager.Enable();
                _livelinessTopicHandler?.Enable();
                _failoverFailbackManager.Enable();

                _connectionStatus = ConnectionStatus.Connected;
                OnConnectionStatusChanged(_connectionStatus);
            }

            _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Stop(traceHandle);
        }

        /// <summary>
        /// Stops liveliness, failover and inventory before deinitializing publishers and
        /// subscribers. The participant stays alive and the status is not changed here; Disconnect
        /// sets it in its finally block.
        /// </summary>
        private void DoDisconnect()
        {
            lock (_interfaceLock)
            {
                Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), "DoDisconnect");

                var logList = new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName
                };
                ILoggingTraceHandle traceHandle =
                    _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Start(logList, "{0}.{1}", _logMessagePrefix, nameof(DoDisconnect));

                _livelinessTopicHandler?.Disable();
                _failoverFailbackManager.Disable();
                _inventoryManager.Disable();

                DeInitializePublishers();
                DeInitializeSubscribers();

                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Stop(traceHandle);
            }
        }

        /// <summary>
        /// Tears down helpers, listeners and the monitoring handler first, then publishers and
        /// subscribers, then the participant's contained entities and the participant itself;
        /// network capture is stopped just before the participant is disposed. The liveliness
        /// handler and failover manager are deinitialized but left in their fields, so
        /// InitializeFailOverFailBack can reuse the handler. The publisher and subscriber lists are
        /// kept so they can be initialized again. The finally block reports Disconnected even if
        /// teardown throws.
        /// </summary>
        private void DoDeInitialize()
        {
            try
            {
                _livelinessTopicHandler?.DeInitialize();
                _failoverFailbackManager?.DeInitialize();

                if (_inventoryManager != null)
                {
                    _inventoryManager.BusPresenceChanged -= ParticipantTopicListenerOnBusPresenceChanged;
                    _inventoryManager.BusNetworkErrorDetected -= RelayOnBusNetworkErrorDetected;
                    _inventoryManager.DeInitialize();
                }

                if (_participantTopicListener != null)
                {
                    _participantTopicListener.Dispose();
                    _participantTopicListener = null;
                }

                if (_domainParticipantListener != null)
                {
                    _domainParticipantListener.BusNetworkErrorDetected -= DomainParticipantListenerOnBusNetworkErrorDetected;
                    _domainParticipantListener.Dispose();
                    _domainParticipantListener = null;
                }

                if (_monitoringHandler != null)
                {
                    _monitoringHandler.BusNetworkErrorDetected -= RelayOnBusNetworkErrorDetected;
                    _monitoringHandler.Dispose();
                    _monitoringHandler = null;
                }

                DeInitializePublishers();
                DeInitializeSubscribers();

                // Contained entities are disposed before the participant itself, inside the
                // exception wrapper below.
                _domainParticipant?.DisposeContainedEntities();

                _exceptionHandler?.WrapAndRethrowDdsExceptions("delete", _managerName, _busDomainId, _domainParticipant,
                    () =>
                    {
                        if (_networkCapture != null)
                            NetworkCaptureHandler.Stop(_networkCapture);
                        _domainParticipant?.Dispose();
                        _domainParticipant = null;
                    });
            }
            finally
            {
                _connectionStatus = ConnectionStatus.Disconnected;
                OnConnectionStatusChanged(ConnectionStatus.Disconnected);
            }
        }

        /// <summary>
        /// Each publisher is deinitialized and unregistered from the failover/failback manager but
        /// stays in its list.
        /// </summary>
        private void DeInitializePublishers()
        {
            foreach (var publisher in _dataPublisherMutableList)
            {
                publisher.DeInitialize();
                _failoverFailbackManager.UnregisterPublisher(publisher);
            }
            foreach (var publisher in _remoteCommandPublisherMutableList)
            {
                publisher.DeInitialize();
                _failoverFailbackManager.UnregisterPublisher(publisher);
            }
        }

        /// <summary>
        /// Each subscriber is deinitialized but stays in its list for a later re-initialization.
        /// </summary>
        private void DeInitializeSubscribers()
        {
            foreach (var subscriber in _dataSubscriberMutableList)
            {
                subscriber.DeInitialize();
            }

            foreach (var subscriber in _remoteCommandSubscriberMutableList)
            {
                subscriber.DeInitialize();
            }
        }
        #endregion

        #region _allowedTransports handling methods
        /// <summary>
        /// While connected the list is only stored in _newAllowedTransports; otherwise it is
        /// applied to the participant QoS at once.
        /// </summary>
        private void DoSetAllowedTransports(IList<TransportSettingsBase> allowedTransports)
        {
            _newAllowedTransports = allowedTransports;
            if (_connectionStatus != ConnectionStatus.Connected)
            {
                ApplyNewAllowedTransports();
            }
        }

        /// <summary>
        /// Does nothing when no list is pending. Transports in the old list but not the new one
        /// have their settings removed from the QoS, and those only in the new list have theirs
        /// added, using Contains and thus Equals; with an old list {UDPv4, shared memory} and a new
        /// list holding only an equal UDPv4 entry, only the shared memory settings are removed. The
        /// list is then replaced, the pending list cleared, and any peer that no remaining
        /// transport accepts is removed from the peer list, the participant and the discovery
        /// initial peers.
        /// </summary>
        private void ApplyNewAllowedTransports()
        {
            if (_newAllowedTransports != null)
            {
                foreach (var oneTransport in _allowedTransportsMutable.Where(
                    oneTransport => !_newAllowedTransports.Contains(oneTransport)))
                {
                    _participantQos = oneTransport.UnsetTransportSettings(_participantQos, _peerMutableList);
                }

                foreach (var oneTransport in _newAllowedTransports.Where(
                    oneTransport => !_allowedTransportsMutable.Contains(oneTransport)))
                {
                    _participantQos = oneTransport.SetTransportSettings(_participantQos, _peerMutableList, loggingManager);
                }

                _allowedTransportsMutable.Clear();
                _allowedTransportsMutable.AddRange(_newAllowedTransports);
                _newAllowedTransports = null;

                // Peers to drop are collected into a separate list first, because DoRemovePeer
                // modifies _peerMutableList during the loop.
                var peers = _peerMutableList
                    .Where(onePeer =>
                        _allowedTransportsMutable.TrueForAll(oneTransport => !oneTransport.IsSupportedPeerFormat(onePeer))).ToList();
                foreach (var peer0 in peers)
                {
                    var peer = peer0;
                    if (!_peerMutableList.Contains(peer))
                    {
                        peer = AddPeerParticipantIndex(peer0);
                    }
                    DoRemovePeer(peer);
                    var newDiscovery = _participantQos.Discovery.With(d =>
                    {
                        d.InitialPeers.Remove(peer);
                    });
                    _participantQos = _participantQos.WithDiscovery(newDiscovery);
                }
            }
        }

        /// <summary>
        /// Resets the applied list to the defaults and writes their settings into the freshly
        /// loaded participant QoS, giving ApplyNewAllowedTransports a baseline that matches the
        /// QoS.
        /// </summary>
        private void InitializeAllowedTransports()
        {
            _allowedTransportsMutable.Clear();
            _allowedTransportsMutable.AddRange(GetDefaultTransports());
            foreach (var oneTransport in _allowedTransportsMutable)
            {
                _participantQos = oneTransport.SetTransportSettings(_participantQos, _peerMutableList, loggingManager);
            }
        }

        /// <summary>
        /// Provides a check over the Bus Network Id to accept or refuse a new participant onthe bus
        /// </summary>
        /// <param name="busNetworkManagerMetadata"></param>
        /// <returns>Returns whether the peer accepted or not</returns>
        private bool PeerAcceptanceDelegate(BusNetworkManagerMetadata busNetworkManagerMetadata)
        {
            // Rejects every peer before Initialize and after Dispose. A partition mismatch rejects
            // without calling the user predicate; otherwise the predicate decides, and an
            // exception from it rejects the peer, is logged, and raises BusNetworkError on a
            // thread-pool task so the event handlers run outside this callback. A rejected peer is
            // ignored at participant level, and the log says whether the partition check
            // ("Calvilia") or the user check ("User") refused it.
            if (_disposed || !_isInitialized)
            {
                return false;
            }

            bool userPeerAcceptanceChecked = false;

            // Check whether the peer partitions match the local ones
            var doAccept = _partitionMatcher.MatchPublicationWithLocalPartitions(busNetworkManagerMetadata.BusPartitions);

            if (doAccept)
            {
                userPeerAcceptanceChecked = true;
                // If it is okay then check on user defined peer acceptance feature.
                if (_peerBusNetworkManagerAcceptanceCheck != null) // If not defined, accept peer.
                {
                    // Catch any user exception on the while PeerAcceptanceDelegate call.
                    try
                    {
                        doAccept = _peerBusNetworkManagerAcceptanceCheck.Invoke(busNetworkManagerMetadata);
                    }
                    catch (System.Exception userException)
                    {
                        doAccept = false;
                         
                         this._loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Error(userException, "Peer Acceptance Check raised an user error. See inner exception for details.");
                         
                         Task.Run(() => OnBusNetworkError(new BusNetworkErrorEventArgs(userException.Message)));
                    }
                }
            }

            // If refused then ignore participant
            if (!doAccept)
            {
                // The handle is copied into a local because IgnoreParticipant takes it by
                // reference.
                var participantHandle = busNetworkManagerMetadata.participantHandle;
                _domainParticipant.IgnoreParticipant(ref participantHandle);

                var errorMessage = !userPeerAcceptanceChecked ? "Calvilia" : "User";
                errorMessage +=
                    " Peer Acceptance for bus {0} doesn't allow communication with peer of bus {1}";
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(errorMessage, ManagerName, busNetworkManagerMetadata.BusNetworkManagerName);
            }
            else
            {
                var errorMessage =
                    "CALVILIA and User Peer Acceptance for bus {0} allow communication with peer of bus {1}";
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(errorMessage, ManagerName, busNetworkManagerMetadata.BusNetworkManagerName);
            }

            return doAccept;
        }
        #endregion

        #region Creation methods
        /// <summary>
        /// Writes the manager name and role into the participant QoS. With failover support, the
        /// initial participant announcement period is narrowed to between 50 and 100 ms, given as
        /// seconds and nanoseconds. A null participant from the factory becomes a
        /// BusNetworkException, and a participant listener is attached whose errors are relayed.
        /// </summary>
        private DomainParticipant CreateDomainParticipant(Int32 busDomainId)
        {
            var name = EntityName.Default
                .With(b => b.Name = _managerName)
                .With(b => b.RoleName = _roleName);
            // The named QoS is kept in _participantQos, so DomainParticipantQos reports the name
            // and role after creation.
            _participantQos = _participantQos.WithParticipantName(name);
            
            if (_failoverSupport)
            {
                var discoveryConfig = _participantQos.DiscoveryConfig
                    .With(b => b.MinInitialParticipantAnnouncementPeriod = new Omg.Dds.Core.Duration(0, 50000000u))
                    .With(b => b.MaxInitialParticipantAnnouncementPeriod = new Omg.Dds.Core.Duration(0, 100000000u));
                _participantQos = _participantQos.WithDiscoveryConfig(discoveryConfig);
            }

            var participant = _domainParticipantFactory.CreateParticipant(busDomainId, _participantQos);
            if (participant == null)
            {
                var ctx = new DdsExceptionContext(_managerName, busDomainId);
                var message = ctx.GetSanitizedMessage("Participant Factory create_participant");
                throw new Exception.BusNetworkException(ctx, message);
            }

            _domainParticipantListener = new DomainParticipantListener(_loggingManager, participant);
            _domainParticipantListener.BusNetworkErrorDetected += DomainParticipantListenerOnBusNetworkErrorDetected;

            return participant;
        }
        #endregion

        #region Event subscriptions

        private void FailoverFailbackManagerOnFailoverPerformed(object sender, EventArgs eventArgs)
        {
            OnFailoverAccomplished();
        }

        private void FailoverFailbackManagerOnFailbackPerformed(object sender, EventArgs eventArgs)
        {
            OnFailbackAccomplished();
        }

        private void DomainParticipantListenerOnBusNetworkErrorDetected(object sender, BusNetworkErrorEventArgs busNetworkErrorEventArgs)
        {
            OnBusNetworkError(busNetworkErrorEventArgs);
        }

        private void ParticipantTopicListenerOnBusPresenceChanged(object sender, BusPresenceChangedEventArgs busPresenceChangedEventArgs)
        {
            OnBusNetworkPresenceChanged(busPresenceChangedEventArgs);
        }

        /// <summary>
        /// Raises the presence event first; for a Lost status it then logs an error and raises
        /// BusNetworkError with a message naming both managers.
        /// </summary>
        private void OnBusNetworkPresenceChanged(BusPresenceChangedEventArgs e)
        {
            BusNetworkPresenceChanged?.Invoke(this, e);
            if (e.ConnectionStatus == ConnectionStatus.Lost)
            {
                var erorMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    "From Bus Network Manager {0}: Connection to Bus Network Manager {1} lost.",
                    ManagerName,
                    e.BusNetworkManagerName);
                _loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Error(erorMessage);
                OnBusNetworkError(new BusNetworkErrorEventArgs(erorMessage));
            }
        }

        /// <summary>
        /// Like the other On... methods below, it raises the event synchronously on the calling
        /// thread and does nothing when no handler is attached.
        /// </summary>
        private void OnBusNetworkError(BusNetworkErrorEventArgs e)
        {
            BusNetworkError?.Invoke(this, e);
        }

        private void OnFailoverAccomplished()
        {
            FailoverAccomplished?.Invoke(this, EventArgs.Empty);
        }

        private void OnFailbackAccomplished()
        {
            FailbackAccomplished?.Invoke(this, EventArgs.Empty);
        }

        private void OnConnectionStatusChanged(ConnectionStatus newConnectionStatus)
        {
            ConnectionStatusChanged?.Invoke(this, new ConnectionStatusChangedEventArgs(newConnectionStatus));
        }

        /// <summary>
        /// The timer is disabled during the sweep so a slow sweep cannot overlap the next Elapsed,
        /// which System.Timers raises on thread-pool threads. Samples older than
        /// _livelinessTopicPeriod are removed, iterating over a copy because the cache changes
        /// during the loop. Exceptions are logged, and the timer is enabled again afterwards.
        /// </summary>
        private void OnCleanupSamplesTimedEvent(System.Object sender, ElapsedEventArgs e)
        {
            _cleanupSampleCacheTimer.Enabled = false;

            lock (_failoverCacheLock)
            {
                try
                {
                    var now = DateTime.Now;
                    foreach (var sample in _failoverCache.ToList())
                    {
                        if (now - sample.DateTime > _livelinessTopicPeriod)
                        {
                            _failoverCache.Remove(sample);
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    _loggingManager.DefaultLoggingApplicationHandler.Error(
                        "FO Cache - Cleanup failover cache exception: {0}", exception.ToString());
                }
            }

            _cleanupSampleCacheTimer.Enabled = true;
        }

        #endregion

        #region private creation methods

        /// <summary>
        /// Each create method checks disposal, initialization and the config, then constructs the
        /// participant object under the lock, passing this manager to it.
        /// </summary>
        private DataPublisher<TTransportType> DoCreateDataPublisher<TTransportType>(IDataPublisherConfig config)
            where TTransportType : class, IDataTransportType, new()
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DoCreateDataPublisher));
            Fence.CheckCallerInitialized(_isInitialized, nameof(DoCreateDataPublisher));
            Guard.ArgumentNotNull(config, nameof(config));

            lock (_interfaceLock)
            {
                return new DataPublisher<TTransportType>(this, config);
            }
        }

        private DataSubscriber<TTransportType> DoCreateDataSubscriber<TTransportType>(DataSubscriberConfig<TTransportType> config)
            where TTransportType : class, IDataTransportType, new()
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DoCreateDataSubscriber));
            Fence.CheckCallerInitialized(_isInitialized, nameof(DoCreateDataSubscriber));
            Guard.ArgumentNotNull(config, nameof(config));

            lock (_interfaceLock)
            {
                return new DataSubscriber<TTransportType>(this, config);
            }
        }

        private RemoteCommandPublisher<T> DoCreateRemoteCommandPublisher<T>(IRemoteCommandPublisherConfig config)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DoCreateRemoteCommandPublisher));
            Fence.CheckCallerInitialized(_isInitialized, nameof(DoCreateRemoteCommandPublisher));
            Guard.ArgumentNotNull(config, nameof(config));

            lock (_interfaceLock)
            {
                return new RemoteCommandPublisher<T>(this, config);
            }
        }

        private RemoteCommandSubscriber<T> DoCreateRemoteCommandSubscriber<T>(IRemoteCommandSubscriberConfig<T> config)
        {
            Fence.CheckCallerNotDisposed(_disposed, nameof(BusNetworkManager), nameof(DoCreateRemoteCommandSubscriber));
            Fence.CheckCallerInitialized(_isInitialized, nameof(DoCreateRemoteCommandSubscriber));
            Guard.ArgumentNotNull(config, nameof(config));

            lock (_interfaceLock)
            {
                return new RemoteCommandSubscriber<T>(this, config);
            }
        }
        #endregion

        #region IDisposable interface

        /// <summary>
        /// A second call returns at once. The liveliness handler is disposed first, then
        /// DoDeInitialize tears down the participant, and the cleanup timer is stopped. Every
        /// publisher and subscriber is then deleted through the public Delete methods over
        /// snapshots, since the lists can change during deletion; their checks still pass because
        /// _isInitialized and _disposed change only at the very end. Finally the failover manager,
        /// inventory, monitoring handler and logging device are detached and released.
        /// </summary>
        public void Dispose()
        {
            lock (_interfaceLock)
            {
                if (_disposed)
                {
                    return;
                }

                var logList = new List<KeyValuePair<string, string>>
                {
                    _logBusNetworkManagerName
                };
                ILoggingTraceHandle traceHandle =
                    _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Start(logList, "{0}.{1}", _logMessagePrefix, nameof(Dispose));

                if (_livelinessTopicHandler != null)
                {
                    _livelinessTopicHandler.BusNetworkErrorDetected -= RelayOnBusNetworkErrorDetected;
                    _livelinessTopicHandler.Dispose();
                    _livelinessTopicHandler = null;
                }
                DoDeInitialize();

                if (_cleanupSampleCacheTimer != null)
                {
                    _cleanupSampleCacheTimer.Enabled = false;
                    _cleanupSampleCacheTimer.Close();
                    _cleanupSampleCacheTimer.Dispose();
                }
                // Domain and partitions are reset after DoDeInitialize, which still needed them to
                // delete the participant.
                _busDomainId = -1;
                _busPartitionsMutable = null;
                _readonlyBusPartitions = null;

                foreach (var dataPublisher in _dataPublisherMutableList.ToList())
                {
                    _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Message(dataPublisher.TopicName + " DeleteDataPublisher from BNM");
                    // Has to delete through BNM since we have to remove entity from CacheFO
                    DeleteDataPublisher(dataPublisher);
                }

                foreach (var remoteCommandPublisher in _remoteCommandPublisherMutableList.ToList())
                {
                    DeleteRemoteCommandPublisher(remoteCommandPublisher);
                }

                foreach (var dataSubscriber in _dataSubscriberMutableList.ToList())
                {
                    DeleteDataSubscriber(dataSubscriber);
                }

                foreach (var remoteCommandSubscriber in _remoteCommandSubscriberMutableList.ToList())
                {
                    DeleteRemoteCommandSubscriber(remoteCommandSubscriber);
                }

                // The failover/failback manager was already deinitialized by DoDeInitialize; here
                // only its event handlers are detached and the reference dropped.
                if (_failoverFailbackManager != null)
                {
                    _failoverFailbackManager.FailoverPerformed -= FailoverFailbackManagerOnFailoverPerformed;
                    _failoverFailbackManager.FailbackPerformed -= FailoverFailbackManagerOnFailbackPerformed;
                    _failoverFailbackManager.BusNetworkErrorDetected -= RelayOnBusNetworkErrorDetected;
                    _failoverFailbackManager = null;
                }

                if (_inventoryManager != null)
                {
                    _inventoryManager.BusPresenceChanged -= ParticipantTopicListenerOnBusPresenceChanged;
                    _inventoryManager.BusNetworkErrorDetected -= RelayOnBusNetworkErrorDetected;
                    _inventoryManager.Dispose();
                    _inventoryManager = null;
                }

                if (_monitoringHandler != null)
                {
                    _monitoringHandler.Dispose();
                    _monitoringHandler = null;
                }

                if (_ddsLoggingDevice != null)
                {
                    _ddsLoggingDevice.BusNetworkErrorDetected -= RelayOnBusNetworkErrorDetected;
                    _ddsLoggingDevice = null;
                }

                // Capturing is switched off only if it was switched on by the debug flag of the
                // last configuration.
                if (_isDebugMode)
                {
                    NetworkCaptureHandler.Disable();
                }

                _isInitialized = false;
                _loggingManager?.CalviliaFrameworkLoggingTraceHandler.Stop(traceHandle);
                // Set last so that every call above, including the Delete methods and the
                // InternalDelete callbacks, still runs past its disposed check.
                _disposed = true;
            }
        }
        #endregion
    }
}
