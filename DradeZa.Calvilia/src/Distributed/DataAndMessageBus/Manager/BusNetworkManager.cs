using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Emitter;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Listener;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Monitoring;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher.Data;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Replicator;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber.Data;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport.AsyncWaitSet;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport.Tcp;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport.Udp;
using DomainParticipant = Renlarex.Dds.Domain.DomainParticipant;
using DomainParticipantFactory = Renlarex.Dds.Domain.DomainParticipantFactory;
using DomainParticipantFactoryQos = Renlarex.Dds.Domain.DomainParticipantFactoryQos;
using DomainParticipantQos = Renlarex.Dds.Domain.DomainParticipantQos;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    /// <summary>
    /// Lead Bus Component instance. Owner of the DDS Resources.
    /// </summary>
    public sealed partial class BusNetworkManager : IBusNetworkManager, IDisposable
    {
        internal const int TOPIC_NAME_MAX_LENGTH = 255;

        internal const string TOPIC_NAME_VALIDATION = "^[_a-zA-Z0-9\\-\\.]{1,255}$";

        internal const string MANAGER_NAME_VALIDATION = "^[_a-zA-Z0-9\\-\\.]{0,255}$";

        public event EventHandler<BusPresenceChangedEventArgs> BusNetworkPresenceChanged;

        public event EventHandler<ConnectionStatusChangedEventArgs> ConnectionStatusChanged;

        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkError;

        public event EventHandler FailoverAccomplished;

        public event EventHandler FailbackAccomplished;

        internal ILoggingManager loggingManager
        {
            get;
            private set;
        }

        internal IExceptionHandler exceptionHandler
        {
            get;
            private set;
        }

        internal bool isPublicationEnabled
        {
            get { return this.IsMaster && this.ConnectionStatus == ConnectionStatus.Running; }
        }

        internal ParticipantState localParticipantState
        {
            get;
            private set;
        }

        public PeerBusNetworkManagerAcceptancePredicate PeerBusNetworkManagerAcceptanceCheck
        {
            get { return __PeerBusNetworkManagerAcceptanceCheck; }

            set
            {
                if (loggingManager != null)
                    loggingManager.LogNotWidow<BusNetworkManager>(null, "[Configuration] Set PeerBusNetworkManagerAcceptanceCheck.", null);
                __PeerBusNetworkManagerAcceptanceCheck = value;
            }
        }

        public bool IsInitialized
        {
            get
            {
                return parameters != null;
            }
        }
        public bool AutomaticFailover
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return parameters.FailoverFailbackMode.HasFlag(FailoverFailbackMode.AutomaticFailover);
            }
        }
        public bool AutomaticFailback
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return parameters.FailoverFailbackMode.HasFlag(FailoverFailbackMode.AutomaticFailback);
            }
        }
        public FailoverFailbackMode FailoverFailbackMode
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return parameters.FailoverFailbackMode;
            }
        }
        public bool FailoverSupport
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return parameters.FailoverSupport;
            }
        }
        public int FailoverStratum
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return parameters.FailoverStratum;
            }
        }
        public int MatchedPeersCount
        {
            get
            {
                var tmp = localParticipantState;
                return tmp != null
                    ? tmp.MatchedParticipants.Count
                    : -1;
            }
        }

        public QosParser QosParser
        {
            get { return __QosParser; }
        }
        IQosParser IBusNetworkManager.QosParser
        {
            get { return __QosParser; }
        }

        public string ManagerName
        {
            get
            {
                if (IsInitialized == false) throw new InvalidOperationException("Network manager not initialized");
                return __ManagerName;
            }
        }

        public string ManagerRoleName
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return parameters.ManagerRoleName;
            }
        }

        public int BusDomainId
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return parameters.DomainId;
            }
        }

        public IReadOnlyCollection<string> BusPartitions
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return parameters.Partitions;
            }
        }

        public IReadOnlyDictionary<string, string> AuthorizationProperties
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return parameters.AuthenticationProperties;
            }
        }

        public IReadOnlyCollection<IBusParticipant> RemoteCommandPublisherList
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return remoteCommandPublisherList.AsReadOnlyCollection();
            }
        }

        public IReadOnlyCollection<IBusParticipant> RemoteCommandSubscriberList
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return remoteCommandSubscriberList.AsReadOnlyCollection();
            }
        }

        public IReadOnlyCollection<IBusParticipant> DataPublisherList
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return dataPublisherList.AsReadOnlyCollection();
            }
        }

        public IReadOnlyCollection<IBusParticipant> DataSubscriberList
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return dataSubscriberList.AsReadOnlyCollection();
            }
        }

        public IReadOnlyCollection<TransportSettingsBase> AllowedTransports
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return parameters.AllowedTransports;
            }
        }

        public IReadOnlyCollection<string> PeerList
        {
            get
            {
                if (parameters == null) throw new InvalidOperationException("Bus not initialised");
                return parameters.PeerList;
            }
        }

        [CLSCompliant(false)]
        public DomainParticipant DomainParticipant
        {
            get
            {
                CheckDomainParticipantState();
                return domainParticipant;
            }
        }

        [CLSCompliant(false)]
        public DomainParticipantQos DomainParticipantQos
        {
            get
            {
                CheckDomainParticipantState();
                return domainParticipantQos;
            }
        }

        [CLSCompliant(false)]
        public DomainParticipantFactoryQos DomainParticipantFactoryQos
        {
            get
            {
                CheckDomainParticipantState();
                return domainParticipantFactoryQos;
            }
        }

        public ConnectionStatus ConnectionStatus
        {
            get { return connectionStatus; }
            private set
            {
                var tmp = connectionStatus;
                connectionStatus = value;
                ConnectionStatusChanged?.Invoke(this, new ConnectionStatusChangedEventArgs(tmp, value));
            }
        }

        public bool IsMaster
        {
            get { return parameters != null && parameters.FailoverStratum == 0; }
        }

        public IReadOnlyCollection<IInventoryState> BusNetworkInventory
        {
            get
            {
                return new List<IInventoryState>(BuildInInventory()).AsReadOnlyCollection();
            }
        }

        public BusNetworkManagerMonitoring MonitoringInfo
        {
            get
            {
                return new BusNetworkManagerMonitoring
                {
                    PeerId = ManagerName,
                    RoleName = ManagerRoleName,
                    Endpoints = new List<BusEndpointMonitoringInfo>(BuildEndpointReport()).ToArray(),
                    IsConnected = ConnectionStatus == ConnectionStatus.Running,
                    StartupTime = StartupTime,
                    AuthenticationProperties = AuthorizationProperties.ToDictionary(x => x.Key, x => x.Value),
                    BusDomainId = BusDomainId,
                    FailoverFailbackMode = FailoverFailbackMode,
                    FailoverStratum = FailoverStratum,
                    FailoverSupport = FailoverSupport,
                    Partitions = new List<string>(BusPartitions).AsReadOnlyCollection(),
                    Transports = new List<string>(AllowedTransports.Select(x => x.ToString())).AsReadOnlyCollection()
                };
            }
        }

        [CLSCompliant(false)]
        public void Initialize(IExceptionHandler exceptionHandler,
                               ILoggingManager loggingManager,
                               BusConnectionParameters parameters)
        {
            if (parameters == null) throw new ArgumentNullException("parameters");
            this.exceptionHandler = exceptionHandler;
            this.loggingManager = loggingManager;

            try
            {
                this.parameters = CreateReadOnlyCopyOfBusParameters(parameters);

                if (__startupTime == 0)
                    __startupTime = GetCurrentClockTime();

                if (AutomaticFailover
                    && parameters.FailoverSupport == false)
                {
                    throw new ArgumentException("Requiring 'AutomaticFailover' works only if 'FailoverSupport' is enabled, i.e. if participating in a redundant setup/system.");
                }

                if (loggingManager != null)
                {
                    if (__QosWarnings.Length > 0)
                    {
                        loggingManager.LogNotWidow<BusNetworkManager>(null, "[Configuration Warnings] " + __QosWarnings, null);
                    }

                    if ((IsMaster == false) && (ConnectionStatus == ConnectionStatus.Down))
                    {
                        loggingManager.LogNotWidow<BusNetworkManager>(null, "[Initialisation Status] __________ENTERED STANDBY MODE__________", null);
                    }

                    loggingManager.LogNotWidow<BusNetworkManager>(null, "[Initialisation Status] manager  Initialisation complete for Peer " + ManagerName + " in role " + ManagerRoleName + ".  Master = " + IsMaster, null);
                }
            }
            catch (Exception ex)
            {
                if (loggingManager != null)
                    loggingManager.LogError<BusNetworkManager>(ex);

                this.parameters = null;
                throw;
            }
        }

        public void Connect()
        {
            if (IsInitialized == false)
                throw new InvalidOperationException("Bus not initialised");

            if ((IsMaster == false) && (ConnectionStatus == ConnectionStatus.Down))
            {
                if (loggingManager != null)
                    loggingManager.LogNotWidow<BusNetworkManager>(null, "[Initialisation Status] Starting in standby mode for Peer " + ManagerName + " in role " + ManagerRoleName + ".  Master = " + IsMaster, null);
                else
                    Trace.Write("Starting in standby mode...");
            }
            else
            {
                if (loggingManager != null)
                    loggingManager.LogNotWidow<BusNetworkManager>(null, "[Initialisation Status] Starting in master mode...", null);
                else
                    Trace.Write("Starting in master mode...");
            }

            if (ConnectionStatus == ConnectionStatus.Running)
            {
                return;
            }

            __ManagerName = parameters.ManagerName;

            var lockedForStandby = (IsMaster == false) && (ConnectionStatus == ConnectionStatus.Down);
            if (lockedForStandby)
            {
                LockDomainParticipant();
            }

            ConnectionStatus = ConnectionStatus.Initializing;

            DomainParticipantFactoryQos tmpFac;
            DomainParticipantQos tmpLocalQos;
            try
            {

            __QosParser.QosProperties
                .Add(QosProperty.DomainId, parameters.DomainId.ToString())
                .Add(QosProperty.Transports, GetTransportsQosValue)
                .Add(QosProperty.Partitions, string.Join(",", parameters.Partitions.ToArray()))
                // New properties, same values for the whole Setup:
                .Add(QosProperty.FailoverSetupFriendlyName, parameters.BusName)
                .Add(QosProperty.FailoverInitialPeersUdpV4, LocatorToQosValue(QosProtocol.UDPv4, parameters.FailoverSetup.InitialPeers))
                .Add(QosProperty.FailoverInitialPeersUdpV6, LocatorToQosValue(QosProtocol.UDPv6, parameters.FailoverSetup.InitialPeers))
                .Add(QosProperty.FailoverInitialPeersTcpV4, LocatorToQosValue(QosProtocol.TCPv4, parameters.FailoverSetup.InitialPeers))
                .Add(QosProperty.FailoverInitialPeersTcpV6, LocatorToQosValue(QosProtocol.TCPv6, parameters.FailoverSetup.InitialPeers))
                .Add(QosProperty.FailoverInitialPeersUdpV4WAN, LocatorToQosValue(QosProtocol.UDPv4WAN, parameters.FailoverSetup.InitialPeers))
                .Add(QosProperty.FailoverInitialPeersTcpV4WAN, LocatorToQosValue(QosProtocol.TCPv4WAN, parameters.FailoverSetup.InitialPeers))
                .Add(QosProperty.FailoverFailbackMode, parameters.FailoverFailbackMode)
                .Add(QosProperty.FailoverSupport, parameters.FailoverSupport)
                .Add(QosProperty.FailoverHeartbeatInterval, Convert.ToInt32(parameters.FailoverSetup.HeartbeatInterval.TotalMilliseconds))
                .Add(QosProperty.FailoverHeartbeatGracePeriod, Convert.ToInt32(parameters.FailoverSetup.HeartbeatGracePeriod.TotalMilliseconds))
                // New properties, different values depending on this peer's settings:
                .Add(QosProperty.FailoverStratum, parameters.FailoverStratum)
                .Add(QosProperty.FailoverRestrictUdpV4OutPort, parameters.FailoverSetup.EnableUdpV4OutPort);

            // Misc optional parameters
            if (parameters.CustomQosUri.HaveValue())
                __QosParser.OverwriteWithCustomQoS(parameters.CustomQosUri);

            tmpFac = loggingManager != null
                ? loggingManager.DecorateExceptionsAndReturnDecorated_WithException(RetrieveAndConfigureFactoryForDomainParticipant, DefaultDdsExceptionMessages.DomainParticipantFailedCreation)
                : RetrieveAndConfigureFactoryForDomainParticipant();

            tmpLocalQos = loggingManager != null
                ? loggingManager.DecorateExceptionsAndReturnDecorated_WithException(RetrieveAndConfigureDomainParticipantQos, DefaultDdsExceptionMessages.DomainParticipantFailedCreation)
                : RetrieveAndConfigureDomainParticipantQos();

            EnsureCommunicationIsSetupProperly(BusDomainId, tmpFac, tmpLocalQos);
            }
            catch
            {
                if (lockedForStandby)
                {
                    UnlockDomainParticipant();
                    ConnectionStatus = ConnectionStatus.Down;
                }
                throw;
            }

            if (lockedForStandby)
            {
                UnlockDomainParticipant();
            }

            this.domainParticipantFactoryQos = tmpFac;
            this.domainParticipantQos = tmpLocalQos;

            this.domainParticipant = loggingManager != null
                ? loggingManager.DecorateExceptionsAndReturnDecorated(CreateConfiguredDomainParticipant, DefaultDdsExceptionMessages.DomainParticipantFailedCreation)
                : CreateConfiguredDomainParticipant();

            this.localParticipantState = new ParticipantState(this);
        }

        public void Disconnect()
        {
            if (ConnectionStatus != ConnectionStatus.Running)
                return;

            this.ConnectionStatus = ConnectionStatus.Terminating;

            this.emitters.ForEach(x =>
            {
                try
                {
                    x.StopEmitter();
                }
                catch (Exception e)
                {
                    if (loggingManager != null)
                        loggingManager.LogError<BusNetworkManager>(e);
                }
            });

            if (domainParticipant != null && domainParticipant.IsNil == false)
            {
                // We must call close on the parent domainParticipant before the listeners. Closing the listeners first will generate Null reference exceptions.
                domainParticipant.Close();
                domainParticipant = null;
            }

            remoteCommandPublisherList.Clear();
            remoteCommandSubscriberList.Clear();
            dataPublisherList.Clear();
            dataSubscriberList.Clear();
            dataReplicatorList.Clear();

            coherentPublicationStates.Values.ForEach(x => { x.ResetFlags(); });

            this.ConnectionStatus = ConnectionStatus.Down;

            __PeerBusNetworkManagerAcceptanceCheck = null;
        }

        public void UpdateConnectionParameters(BusConnectionParameters parameters)
        {
            if (parameters == null) throw new ArgumentNullException("parameters");

            var oldIsMaster = IsMaster;
            this.parameters = CreateReadOnlyCopyOfBusParameters(parameters);

            if (loggingManager != null)
                loggingManager.LogNotWidow<BusNetworkManager>(null
                                                              , "[Connection Parameters] updated. "
                                                              + (oldIsMaster != IsMaster ? " New role = " + (IsMaster ? "<MASTER>" : "<STANDBY>") : ""), null);
        }

        public void PerformTakeover()
        {
            if (parameters == null)
                throw new InvalidOperationException("Bus not initialised");
            if (parameters.FailoverSupport == false)
                throw new InvalidOperationException("The manager has not been configured to support takeover");
            if (IsMaster == true)
                throw new InvalidOperationException("The manager is already Master");
            if (ConnectionStatus != ConnectionStatus.Running)
                throw new InvalidOperationException("The manager is not started");

            emitters.First().PerformTakeover();

            //NOTE: Repeating the below is safe, it will not cause any "Releases" in case of a takeover, and compensate for takeovers done in such
            // way that the "OnStratumAlterationFinished()" method has not been invoked (yet).
            OnStratumAlterationFinished(FailoverAccomplished);
        }

        public void SetFailoverFailbackMode(FailoverFailbackMode failoverFailbackMode)
        {
            if (parameters == null)
                throw new InvalidOperationException("Bus not initialised");
            var tmp = parameters;

            BusConnectionParameters newParameters;

            if (tmp.FailoverFailbackMode != failoverFailbackMode)
            {
                newParameters = new BusConnectionParameters(tmp.BusName
                                                            , tmp.ManagerName
                                                            , tmp.ManagerRoleName
                                                            , tmp.DomainId
                                                            , tmp.FailoverSetup
                                                            , tmp.FailoverStratum
                                                            , failoverFailbackMode
                                                            , tmp.FailoverSupport
                                                            , tmp.Partitions
                                                            , tmp.AllowedTransports
                                                            , tmp.AuthenticationProperties
                                                            , tmp.PeerList
                                                            , tmp.CustomQosUri
                                                            , tmp.MininumStartupTime);

                //NOTE: No other settings than AutomaticFailover can be changed.
                parameters = newParameters;
            }
        }

        public void AddPeer(string peer)
        {
            if (parameters == null)
                throw new InvalidOperationException("Bus not initialised");
            var tmp = parameters;
            if (tmp.PeerList.Contains(peer) == false)
            {
                if (__PeerBusNetworkManagerAcceptanceCheck != null)
                {
                    var result = __PeerBusNetworkManagerAcceptanceCheck(peer);
                    if (result.Accepted == false)
                    {
                        if (loggingManager != null)
                            loggingManager.LogNotWidow<BusNetworkManager>(trace_ID
                                                                          , "[Connection Parameters] DeclinedMyAdditionToPeerList peer=" + ManagerName
                                                                          + " Partner=" + peer
                                                                          + " With promised optional explanation [" + result.DeclineExplanation + "]", null);
                        return;
                    }
                }

                var builder = ImmutableList.CreateBuilder<string>();
                builder.Add(peer);
                var newParameters = new BusConnectionParameters(tmp.BusName
                                                                , tmp.ManagerName
                                                                , tmp.ManagerRoleName
                                                                , tmp.DomainId
                                                                , tmp.FailoverSetup
                                                                , tmp.FailoverStratum
                                                                , tmp.FailoverFailbackMode
                                                                , tmp.FailoverSupport
                                                                , tmp.Partitions
                                                                , tmp.AllowedTransports
                                                                , tmp.AuthenticationProperties
                                                                , tmp.PeerList.Concat(builder).ToList()
                                                                , tmp.CustomQosUri
                                                                , tmp.MininumStartupTime);

                if (loggingManager != null)
                    loggingManager.LogNotWidow<BusNetworkManager>(trace_ID, "[Connection Parameters] peer=" + ManagerName + " AddedPartner " + peer, null);

                parameters = newParameters;
            }
        }

        public void RemovePeer(string peer)
        {
            if (parameters == null)
                throw new InvalidOperationException("Bus not initialised");
            var tmp = parameters;
            if (tmp.PeerList.Contains(peer) == true)
            {
                var newParameters = new BusConnectionParameters(tmp.BusName
                                                                , tmp.ManagerName
                                                                , tmp.ManagerRoleName
                                                                , tmp.DomainId
                                                                , tmp.FailoverSetup
                                                                , tmp.FailoverStratum
                                                                , tmp.FailoverFailbackMode
                                                                , tmp.FailoverSupport
                                                                , tmp.Partitions
                                                                , tmp.AllowedTransports
                                                                , tmp.AuthenticationProperties
                                                                , tmp.PeerList.Where(x => x != peer).ToList()
                                                                , tmp.CustomQosUri
                                                                , tmp.MininumStartupTime);

                if (loggingManager != null)
                    loggingManager.LogNotWidow<BusNetworkManager>(trace_ID, "[Connection Parameters] peer=" + ManagerName + " RemovedPartner " + peer, null);

                parameters = newParameters;
            }
        }

        [CLSCompliant(false)]
        public DataPublisher<TTransportType> CreateDataPublisher<TTransportType>(DataPublisherConfig config) where TTransportType : class, IDataTransportType, new()
        {
            var tmpPublisher = new DataPublisher<TTransportType>(this, config);
            return tmpPublisher;
        }

        IDataPublisher<TTransportType> IBusNetworkManager.CreateDataPublisher<TTransportType>(IDataPublisherConfig config)
        {
            var tmpConfig = DataPublisherConfig.CopyFromInterface(config);
            return CreateDataPublisher<TTransportType>(tmpConfig);
        }

        [CLSCompliant(false)]
        public DataSubscriber<TTransportType> CreateDataSubscriber<TTransportType>(DataSubscriberConfig<TTransportType> config) where TTransportType : class, IDataTransportType, new()
        {
            var tmpSubscriber = new DataSubscriber<TTransportType>(this, config, EventRetrieverTrigger.OnDataReceived);
            return tmpSubscriber;
        }

        IDataSubscriber<TTransportType> IBusNetworkManager.CreateDataSubscriber<TTransportType>(IDataSubscriberConfig<TTransportType> config)
        {
            var tmpConfig = DataSubscriberConfig<TTransportType>.CopyFromInterface(config);
            return CreateDataSubscriber(tmpConfig);
        }

        [CLSCompliant(false)]
        public DataReplicator<TTransportType> CreateDataReplicator<TTransportType>(DataReplicatorConfig<TTransportType> config) where TTransportType : class, IDataTransportType, new()
        {
            var tmpReplicator = new DataReplicator<TTransportType>(this, config, EventRetrieverTrigger.OnDataReceived);
            return tmpReplicator;
        }

        [CLSCompliant(false)]
        public RemoteCommandPublisher<T> CreateRemoteCommandPublisher<T>(RemoteCommandPublisherConfig config)
        {
            var tmpPublisher = new RemoteCommandPublisher<T>(this, config);
            return tmpPublisher;
        }

        IRemoteCommandPublisher<T> IBusNetworkManager.CreateRemoteCommandPublisher<T>(IRemoteCommandPublisherConfig config)
        {
            var tmpConfig = RemoteCommandPublisherConfig.CopyFromInterface(config);
            return CreateRemoteCommandPublisher<T>(tmpConfig);
        }

        [CLSCompliant(false)]
        public RemoteCommandSubscriber<T> CreateRemoteCommandSubscriber<T>(RemoteCommandSubscriberConfig<T> config)
        {
            var tmpSubscriber = new RemoteCommandSubscriber<T>(this, config, EventRetrieverTrigger.OnDataReceived);
            return tmpSubscriber;
        }

        IRemoteCommandSubscriber<T> IBusNetworkManager.CreateRemoteCommandSubscriber<T>(IRemoteCommandSubscriberConfig<T> config)
        {
            var tmpConfig = RemoteCommandSubscriberConfig<T>.CopyFromInterface(config);
            return CreateRemoteCommandSubscriber(tmpConfig);
        }

        public void DeleteDataSubscriber(IBusParticipant subscriber)
        {
            var sub = subscriber as AbstractSubscriber;
            if (sub == null)
                return;

            InternalDeleteDataSubscriber(sub);
        }

        public void DeleteDataPublisher(IBusParticipant publisher)
        {
            var pub = publisher as AbstractPublisher;
            if (pub == null)
                return;

            InternalDeleteDataPublisher(pub);
        }

        public void DeleteDataReplicator(IBusParticipant replicator)
        {
            var replicatorImpl = replicator as DataReplicator;
            if (replicatorImpl == null)
                return;

            InternalDeleteDataPublisher(replicatorImpl.Publisher);
            InternalDeleteDataSubscriber(replicatorImpl.Subscriber);
        }

        public void DeleteRemoteCommandSubscriber(IBusParticipant subscriber)
        {
            var sub = subscriber as AbstractSubscriber;
            if (sub == null)
                return;

            InternalDeleteRemoteCommandSubscriber(sub);
        }

        public void DeleteRemoteCommandPublisher(IBusParticipant publisher)
        {
            var pub = publisher as AbstractPublisher;
            if (pub == null)
                return;

            InternalDeleteRemoteCommandPublisher(pub);
        }

        public void BeginCoherentSet()
        {
            BeginCoherentSet(ProfilesAndParticipants.NO_COHERENT_GROUP);
        }

        public void BeginCoherentSet(string coherentGroupName)
        {
            if (ConnectionStatus != ConnectionStatus.Running)
                return;

            coherentPublicationStates.TryGetValue(coherentGroupName)
                .IfSome(x => x.StartCoherentSet());
        }

        public void EndCoherentSet()
        {
            EndCoherentSet(ProfilesAndParticipants.NO_COHERENT_GROUP);
        }

        public void EndCoherentSet(string coherentGroupName)
        {
            if (ConnectionStatus != ConnectionStatus.Running)
                return;

            coherentPublicationStates.TryGetValue(coherentGroupName)
                .IfSome(x => x.EndCoherentSet());
        }

        /// <summary>
        /// Tells RENLAREX to stop saving copies of the variables inside the thread.
        /// 
        /// We are saving potentially very big objects (procotol buffers) if we don't do this. Before this it was saving 80 Mb for the DataPublisher thread.
        /// 
        /// This method must be called everytyme the thread using the BusNetworkManager finishes.
        /// </summary>
        public void UnregisterThread()
        {
            if (ConnectionStatus != ConnectionStatus.Running)
                return;
            DomainParticipant.InstallThread(Thread.CurrentThread);
            DomainParticipant.UninstallThread(Thread.CurrentThread);
        }

        internal int GetMaxStringSizeFromQos()
        {
            string tmp;
            if (__QosParser
                .QosProperties.TryGetValue(QosProperty.MaxStringLength, out tmp))
            {
                int result;
                if (int.TryParse(tmp, out result))
                    return result;
            }

            return 0;
        }

        internal IEnumerable<string> GetMulticastReceiveAddresses(int multicastGroup)
        {
            if (parameters == null)
                throw new InvalidOperationException("Bus not initialised");
            return parameters.AllowedTransports.Select(oneTransport => oneTransport.GetLocatorForThisInstanceWithTransportSettingsAsMulticastReceiveAddress(ManagerName, multicastGroup));
        }

        internal void RegisterRemoteCommandPublisher<T>(RemoteCommandPublisher<T> publisher)
        {
            remoteCommandPublisherList.Add(publisher);
        }

        internal void RegisterRemoteCommandSubscriber<T>(RemoteCommandSubscriber<T> subscriber)
        {
            remoteCommandSubscriberList.Add(subscriber);
        }

        internal void RegisterDataPublisher<TTransportType>(DataPublisher<TTransportType> publisher)
            where TTransportType : class, IDataTransportType, new()
        {
            dataPublisherList.Add(publisher);
        }

        internal void RegisterDataSubscriber<TTransportType>(DataSubscriber<TTransportType> subscriber)
            where TTransportType : class, IDataTransportType, new()
        {
            dataSubscriberList.Add(subscriber);
        }

        internal ObjectTracker<Publisher> RetrieveCoherentPublisher(string coherentGroup, Func<Publisher> onCreate)
        {
            if (onCreate == null)
                throw new ArgumentNullException("onCreate");

            var tmp = publishers.TryGetValue(coherentGroup);

            return tmp ??
                   publishers.GetOrAdd(coherentGroup,
                                       () =>
                                       {
                                           var newP = onCreate();
                                           coherentPublicationStates.AddOrUpdate(coherentGroup, new CoherentSetState(newP), (u, i) => i);
                                           return newP;
                                       });
        }

        internal ObjectTracker<DdsSubscriber> RetrieveSubscriber(AbstractQosProfile qos, string coherentGroup)
        {
            var tmp = subscribers.TryGetValue(coherentGroup);

            return tmp ??
                   subscribers.GetOrAdd(coherentGroup,
                                        () =>
                                        {
                                            var builder = ImmutableList<string>.Empty.ToBuilder();
                                            var impl = domainParticipant.Subscriber(qos);
                                            impl.Disposed += delegate
                                            {
                                                builder.Add(coherentGroup);
                                            };

                                            impl.Disposed += delegate
                                            {
                                                subscribers.RemoveMulti(builder.ToImmutableList());
                                            };
                                            return new DdsSubscriber { Subscriber = impl };
                                        });
        }

        internal ObjectTracker<IAnyTopic> RetrieveTopic(string topicName, Type topicType)
        {
            var tmp = topics.TryGetValue(topicName);

            return tmp ??
                   topics.GetOrAdd(topicName, () =>
                   {
                       IAnyTopic t;
                       //assumed correct, this is internal method and has no other way of triggering this.
                       var anyCreate = typeof(DomainParticipant).GetTypeInfo().DeclaredMethods.Where(x => x.Name.Equals("Topic") && x.GetParameters().Length == 2 && x.IsGenericMethod).FirstOrDefault();
                       if (anyCreate != null)
                       {
                           var createModified = anyCreate.MakeGenericMethod(topicType);
                           t = (IAnyTopic)createModified.Invoke(this.domainParticipant, new object[] { topicName, null });
                       }
                       else
                           throw new InvalidOperationException("Internal error");

                       return t;
                   });
        }

        internal void DeletePublisher(Publisher publisher, string coherentGroup)
        {
            var tmp = publishers.TryGetValue(coherentGroup);

            tmp.IfSome(v =>
            {
                new List<DataWriter>(publisher.DataWriters).ForEach(x =>
                {
                    x.Dispose();

                    //NOTE: The QoS must be in sync with the one produced by AbstractPublisher._createWriter() for failover stratum  -1 .
                    publisher.SetDefaultDataWriterQos(NonRedundantDataWriteQos.PROFILE);
                });

                publisher.Dispose();
                coherentPublicationStates.Remove(coherentGroup);
            });
        }

        internal void GenericListenerOnBusNetworkErrorDetected(object sender, BusNetworkErrorEventArgs busNetworkErrorEventArgs)
        {
            RelayOnBusNetworkErrorDetected(this, new BusNetworkErrorEventArgs(busNetworkErrorEventArgs.DdsEntity));
        }

        internal void RelayOnBusNetworkErrorDetected(object sender, BusNetworkErrorEventArgs busNetworkErrorEventArgs)
        {
            var tmp = BusNetworkError;
            tmp?.Invoke(this, busNetworkErrorEventArgs);
        }

        internal void InternalDeleteRemoteCommandPublisher(AbstractPublisher publisher)
        {
            remoteCommandPublisherList.Remove(publisher);

            try
            {
                DeletePublisher(publisher.Publisher, __coherentGroup);
            }
            catch (Exception e)
            {
                if (loggingManager != null)
                    loggingManager.LogError<BusNetworkManager>(e);
            }
        }

        internal void InternalDeleteRemoteCommandSubscriber(AbstractSubscriber subscriber)
        {
            remoteCommandSubscriberList.Remove(subscriber);
            try
            {
                var mySub = subscriber.Subscriber;
                if (mySub != null)
                {
                    mySub.Value.DataReaders.ForEach(x =>
                    {
                        x.GetTopicDescription().Dispose();
                        x.Dispose();
                    });

                    mySub.Value.Dispose();
                }
            }
            catch (Exception e)
            {
                if (loggingManager != null)
                    loggingManager.LogError<BusNetworkManager>(e);
            }
        }

        internal void InternalDeleteDataPublisher(AbstractPublisher publisher)
        {
            // remove from the list of data publishers
            dataPublisherList.Remove(publisher);

            try
            {
                DeletePublisher(publisher.Publisher, publisher.CoherentGroup);
            }
            catch (Exception e)
            {
                if (loggingManager != null)
                    loggingManager.LogError<BusNetworkManager>(e);
            }
        }

        internal void InternalDeleteDataSubscriber(AbstractSubscriber subscriber)
        {
            // remove from the list of data subscribers
            dataSubscriberList.Remove(subscriber);

            try
            {
                var mySub = subscriber.Subscriber;
                if (mySub != null)
                {
                    mySub.Value.DataReaders.ForEach(x =>
                    {
                        x.GetTopicDescription().Dispose();
                        x.Dispose();
                    });

                    mySub.Value.Dispose();
                }
            }
            catch (Exception e)
            {
                if (loggingManager != null)
                    loggingManager.LogError<BusNetworkManager>(e);
            }
        }

        /// <summary>
        /// NOTE: The write is done during domain participant commnunication destabilization/failover/path refresh/etc.
        /// Hence to maintain consistency all users of the same coherent stuff must be cached.
        /// </summary>
        internal void UpdateFailoverCache(AbstractPublisher publisher, object sample, bool isDeleted, DateTime dateTime, WriteParams wParams)
        {
#if !SILVERLIGHT
            lock (__failoverCache)
            {
#endif

                // remove any sample from the cache that has the same friendly name and instance information as the parameter
                __failoverCache.RemoveAll(m => m.DataWriter.Equals(publisher.FriendlyName)
                                               && (!publisher.IsKeyed || m.InstanceHandle == wParams.Instance));

                // add the new value to the failover cache
                var failoverCacheSample = new FailoverCacheSample(publisher.FriendlyName, publisher.IsKeyed ? wParams.Instance : default(InstanceHandle?), sample, dateTime, isDeleted);
                __failoverCache.Add(failoverCacheSample);

#if !SILVERLIGHT
            }
#endif
        }

        internal void RepublishFailoverCache()
        {
            domainParticipant.Ignore(() =>
            {
                // re-publish the data currently held in the failover cache
                dataPublisherList.ForEach(publisher =>
                {
                    // Clone the samples in the cache so that RENLAREX cache can be cleared to accomodate new data
                    // This ensures that the updated Source Timestamp is captured correctly
                    IEnumerable<FailoverCacheSampleBase> freshSamples;
                    lock (__failoverCache)
                    {
                        var cachedSamples = MiscellaneousUtils.CloneObject(__failoverCache);

                        freshSamples = from sample in cachedSamples
                                       where sample.DataWriter == publisher.FriendlyName
                                       select sample as FailoverCacheSampleBase;
                    }

                    publisher.RepublishFailoverCache(freshSamples);
                });
            }, typeof(ParticipantEmitter) + "." + "RepublishFailoverCache");
        }

        public void Dispose()
        {
            // nothing to do, only needed for periodic calls and only calling Disconnect would break that
        }
    }
}
