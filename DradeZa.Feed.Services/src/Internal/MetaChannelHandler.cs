/*
 * Wraps one BusNetworkManager that joins the meta channel and hands out publishers, subscribers,
 * replicators and remote-command endpoints on it. The constructor creates the manager, but it is
 * set up only by Initialize, which stores the participant id and builds connection parameters from
 * the network-settings factory. Public methods other than Initialize, Reconfigure and Dispose
 * refuse to run until Initialized is true. Lookups and creation share one lock, and data endpoints
 * get their QoS by mapping the channel profile onto one of two bus profiles. Reconfigure pushes
 * rebuilt parameters to the live manager, and Dispose releases the manager and drops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.Internal;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Models.NetworkSettings;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

namespace DradeZa.Feed.Services.Internal;

internal class MetaChannelHandler : IInternalMetaChannelHandler
{
    #region Members

    /// <summary>
    /// Created in the constructor and set to null by Dispose, after which Connect and Disconnect do
    /// nothing.
    /// </summary>
    private BusNetworkManager? _busNetworkManager;

    private readonly ILoggingManager _loggingManager;
    private readonly IExceptionHandler _exceptionHandler;
    private readonly IDdsNetworkSettingsFactory _ddsNetworkSettingsFactory;

    /// <summary>
    /// Serializes the manager calls made by Reconfigure, the lookups, the create methods, Connect,
    /// Disconnect and Dispose; Initialize does not take it.
    /// </summary>
    private readonly object _syncRoot = new();
    /// <summary>
    /// Set by Initialize and read each time connection parameters are built, so Reconfigure keeps
    /// the same bus manager name.
    /// </summary>
    private string _participantId;

    #endregion

    #region Properties

    public bool Initialized { get; private set; }

    public int MetaChannelMultiCastGroup { get; set; } = -1;

    #endregion

    /// <summary>
    /// EnsureThat throws for any null dependency before anything is stored.
    /// </summary>
    public MetaChannelHandler(ILoggingManager loggingManager, IExceptionHandler exceptionHandler,
        IDdsNetworkSettingsFactory ddsNetworkSettingsFactory)
    {
        Ensure.That(loggingManager, nameof(loggingManager)).IsNotNull();
        Ensure.That(exceptionHandler, nameof(exceptionHandler)).IsNotNull();
        Ensure.That(ddsNetworkSettingsFactory, nameof(ddsNetworkSettingsFactory)).IsNotNull();

        _busNetworkManager = new BusNetworkManager();

        _loggingManager = loggingManager;
        _exceptionHandler = exceptionHandler;
        _ddsNetworkSettingsFactory = ddsNetworkSettingsFactory;
    }

    /// <summary>
    /// The meta-channel services' profiles map onto the bus's two QoS profiles: best-effort
    /// ones (continuous data, bursts, metrics) onto continuous data, reliable ones onto state
    /// information; any other value throws ArgumentException.
    /// </summary>
    private AbstractQosProfile GetQos(Infrastructure.Models.QosProfile qosProfile, int multiCastGroup)
    {
        AbstractQosProfile? result;

        switch (qosProfile)
        {
            case Infrastructure.Models.QosProfile.ContinuousData:
            case Infrastructure.Models.QosProfile.Burst:
            case Infrastructure.Models.QosProfile.Metrics:
            case Infrastructure.Models.QosProfile.BestEffortKeepLastShortLifeAndMinimalHistory:
                result = _busNetworkManager!.QosParser.CreateContinuousDataQosProfile();
                break;
            case Infrastructure.Models.QosProfile.StateData:
            case Infrastructure.Models.QosProfile.Reliable:
            case Infrastructure.Models.QosProfile.AcknowledgedInOrder:
            case Infrastructure.Models.QosProfile.ReliableKeepLastLongLiveAndHistory:
            case Infrastructure.Models.QosProfile.Reliable_with_transient_local_durability:
            case Infrastructure.Models.QosProfile.TsfDefaultQos:
                result = _busNetworkManager!.QosParser.CreateStateInformationQosProfile();
                break;
            default:
                throw new ArgumentException($"Qos {qosProfile} not supported.");
        }

        // The channel's multicast group is set on whichever profile was chosen above.
        result.MulticastGroup = multiCastGroup;

        return result;
    }

    /// <summary>
    /// Domain, partition and failover stratum are fixed here. Everything else is asked of the
    /// settings factory on each call, so a rebuild in Reconfigure sees the factory's current
    /// values.
    /// </summary>
    private BusConnectionParameters CreateBusConnectionParameters()
    {
        return new BusConnectionParameters
        {
            FailoverStratum = -1,
            BusDomainId = 162,
            BusManagerName = _participantId,
            BusPartitions = new List<string>() { @"META/STF/SMC" },
            AllowedTransports = _ddsNetworkSettingsFactory.GetAllowedTransports(NetworkSettingsUsage.METACHANNEL),
            InitialPeers = _ddsNetworkSettingsFactory.GetInitialPeers(),
            AllowedNetworkInterfacesUDPv4 = _ddsNetworkSettingsFactory.AllowedNicIpV4(),
            AllowedNetworkInterfacesUDPv6 = _ddsNetworkSettingsFactory.AllowedNicIpV6(),
            AllowedNetworkInterfacesUDPv4WAN = _ddsNetworkSettingsFactory.AllowedWanNicIpV4(),
            FlowController = _ddsNetworkSettingsFactory.GetStateInfoFlowController(),
            IsDebugMode = _ddsNetworkSettingsFactory.IsDebugMode
        };
    }

    /// <summary>
    /// The id is stored before the parameters are built because they read it as BusManagerName.
    /// Initialized becomes true only after the manager's own Initialize returns, so an exception
    /// there leaves the handler uninitialized.
    /// </summary>
    public void Initialize(string participantId)
    {
        EnsureThat.Ensure.That(participantId, nameof(participantId)).IsNotNull();
        EnsureThat.Ensure.That(participantId, nameof(participantId)).IsNotEmpty();
        _participantId = participantId;

        _busNetworkManager.Initialize(_exceptionHandler, _loggingManager, CreateBusConnectionParameters());
        Initialized = true;
    }

    /// <summary>
    /// Checks the manager's own initialization instead of Initialized, and fails once Dispose has
    /// cleared the manager.
    /// </summary>
    public void Reconfigure()
    {
        EnsureThat.Ensure.That(_busNetworkManager!, nameof(_busNetworkManager)).IsNotNull();
        EnsureThat.Ensure.That(_busNetworkManager.IsInitialized, nameof(_busNetworkManager.IsInitialized)).IsTrue();

        lock (_syncRoot)
        {
            _busNetworkManager.UpdateConnectionParameters(CreateBusConnectionParameters());
        }
    }

    /// <summary>
    /// Try find single publisher.
    /// </summary>
    public bool PublisherExist<TTransportType>(out IDataPublisher<TTransportType>? publisher)
        where TTransportType : IDataTransportType
    {
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);

        lock (_syncRoot)
        {
            // OfType matches the closed generic interface, so only a publisher for exactly
            // TTransportType is found. With several matches the first in the manager's list wins,
            // and out is null when there is none.
            publisher = _busNetworkManager!.DataPublisherList.OfType<IDataPublisher<TTransportType>>().FirstOrDefault();

            return publisher != null;
        }
    }

    /// <summary>
    /// Try find single subscriber.
    /// </summary>
    public bool SubscriberExist<TTransportType>(out IDataSubscriber<TTransportType>? subscriber)
        where TTransportType : IDataTransportType
    {
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);

        lock (_syncRoot)
        {
            // Follows the same matching rule as the publisher lookup, applied to the subscriber
            // list.
            subscriber = _busNetworkManager!.DataSubscriberList.OfType<IDataSubscriber<TTransportType>>().FirstOrDefault();

            return subscriber != null;
        }
    }

    /// <summary>
    /// Try find single remote command publisher.
    /// </summary>
    public bool RemoteCommandPublisherExist<TPayload>(out IRemoteCommandPublisher<TPayload>? remoteCommandPublisher)
    {
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);

        lock (_syncRoot)
        {
            // Matched on the payload type alone; no QoS or topic is considered.
            remoteCommandPublisher = _busNetworkManager!.RemoteCommandPublisherList.OfType<IRemoteCommandPublisher<TPayload>>()
                .FirstOrDefault();

            return remoteCommandPublisher != null;
        }
    }

    /// <summary>
    /// Try find single remote command subscriber.
    /// </summary>
    public bool RemoteCommandSubscriberExist<TPayload>(out IRemoteCommandSubscriber<TPayload>? remoteCommandSubscriber)
    {
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);

        lock (_syncRoot)
        {
            remoteCommandSubscriber = _busNetworkManager!.RemoteCommandSubscriberList.OfType<IRemoteCommandSubscriber<TPayload>>()
                .FirstOrDefault();

            return remoteCommandSubscriber != null;
        }
    }

    /// <summary>
    /// GetQos runs inside the lock before anything is created, so an unsupported profile throws
    /// ArgumentException and no subscriber is made.
    /// </summary>
    public IBusParticipant CreateSubscriber<TTransport>(TransportChannelConfig configuration)
        where TTransport : class, IDataTransportType, new()
    {
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);
        EnsureThat.Ensure.That(configuration, nameof(configuration)).IsNotNull();

        lock (_syncRoot)
        {
            IDataSubscriberConfig<TTransport> config = new DataSubscriberConfig<TTransport>
            {
                QosProfile = GetQos(configuration.QoS, configuration.MultiCastGroup),
                TopicName = configuration.TopicName,
                CoherentGroup = ""
            };
            // The cast back to the concrete config type cannot fail, because config was built as
            // that type just above.
            return _busNetworkManager!.CreateDataSubscriber((DataSubscriberConfig<TTransport>)config);
        }
    }

    /// <summary>
    /// The publisher config is not generic, so the transport type reaches the bus only as the type
    /// argument of CreateDataPublisher.
    /// </summary>
    public IBusParticipant CreatePublisher<TTransport>(TransportChannelConfig configuration) where TTransport : class, IDataTransportType, new()
    {
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);
        EnsureThat.Ensure.That(configuration, nameof(configuration)).IsNotNull();

        lock (_syncRoot)
        {
            IDataPublisherConfig config = new DataPublisherConfig
            {
                QosProfile = GetQos(configuration.QoS, configuration.MultiCastGroup),
                TopicName = configuration.TopicName,
                CoherentGroup = ""
            };
            return _busNetworkManager!.CreateDataPublisher<TTransport>((DataPublisherConfig)config);
        }
    }

    public IBusParticipant CreateReplicator<TTransport>(TransportChannelConfig configuration) where TTransport : class, IDataTransportType, new()
    {
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);
        EnsureThat.Ensure.That(configuration, nameof(configuration)).IsNotNull();

        lock (_syncRoot)
        {
            IDataReplicatorConfig<TTransport> config = new DataReplicatorConfig<TTransport>()
            {
                QosProfile = GetQos(configuration.QoS, configuration.MultiCastGroup),
                TopicName = configuration.TopicName,
                CoherentGroup = ""
            };
            // Unlike the subscriber and publisher calls, the replicator call takes the config
            // through its interface, with no cast.
            return _busNetworkManager!.CreateDataReplicator(config);
        }
    }
    
    /// <summary>
    /// Remote-command configs go to the manager as given, with no QoS mapping done here.
    /// </summary>
    public IRemoteCommandPublisher<TPayload> CreateRemoteCommandPublisher<TPayload>(RemoteCommandPublisherConfig remoteCommandPublisherConfig)
    {
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);
        EnsureThat.Ensure.That(remoteCommandPublisherConfig, nameof(remoteCommandPublisherConfig)).IsNotNull();

        lock (_syncRoot)
        {
            return _busNetworkManager!.CreateRemoteCommandPublisher<TPayload>(remoteCommandPublisherConfig);
        }
    }

    public IRemoteCommandSubscriber<TPayload> CreateRemoteCommandSubscriber<TPayload>(RemoteCommandSubscriberConfig<TPayload> remoteCommandSubscriberConfig)
    {
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);
        EnsureThat.Ensure.That(remoteCommandSubscriberConfig, nameof(remoteCommandSubscriberConfig)).IsNotNull();

        lock (_syncRoot)
        {
            return _busNetworkManager!.CreateRemoteCommandSubscriber(remoteCommandSubscriberConfig);
        }
    }

    /// <summary>
    /// The null-conditional call turns Connect into a no-op after Dispose, although Initialized
    /// stays true.
    /// </summary>
    public void Connect()
    {
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);

        lock (_syncRoot)
        {
            _busNetworkManager?.Connect();
        }
    }

    public void Disconnect()
    {
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);

        lock (_syncRoot)
        {
            _busNetworkManager?.Disconnect();
        }
    }

    #region IBusNetworkManager

    public ConnectionStatus ConnectionStatus { get; }
    public event EventHandler<ConnectionStatusChangedEventArgs>? ConnectionStatusChanged;

    #endregion IBusNetworkManager

    #region IDisposable

    /// <summary>
    /// Calls Dispose(true); a second call finds the manager null and does nothing.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            lock (_syncRoot)
            {
                // Cleared inside the lock so that later Connect, Disconnect and Dispose calls see
                // null and skip the manager.
                _busNetworkManager?.Dispose();
                _busNetworkManager = null;
            }
        }
    }

    #endregion
}
