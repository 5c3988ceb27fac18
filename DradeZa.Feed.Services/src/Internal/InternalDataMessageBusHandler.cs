/*
 * Wraps one BusNetworkManager so callers can build a bus network from a participant configuration
 * and then create subscribers, publishers, replicators and remote command endpoints on it.
 * InitializeBus must run first. It creates the manager, forwards its connection status event
 * through this class's own event, builds connection parameters from the configuration and the
 * network settings factory, creates a monitoring handle when monitoring is enabled, registers data
 * model assemblies and finally sets Initialized. Most create and control methods check Initialized
 * and then delegate to the manager, mapping each channel's QoS value onto one of two profile
 * kinds. Status properties fall back to default values while no manager exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EnsureThat;

using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Models.NetworkSettings;
using DradeZa.Feed.Services.Exceptions;

using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

namespace DradeZa.Feed.Services.Internal
{
    internal class InternalDataMessageBusHandler : IInternalDataMessageBusHandler
    {
        private readonly IAssemblyServiceContractManager _assemblyServiceContractManager;
        private readonly ILoggingManager _loggingManager;
        private readonly IExceptionHandler _exceptionHandler;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly IDdsNetworkSettingsFactory _ddsNetworkSettingsFactory;
        /// <summary>
        /// Created in InitializeBus and set back to null in Dispose; the members that use ?. on it
        /// report default values while it is null.
        /// </summary>
        private BusNetworkManager _busNetworkManager;
        /// <summary>
        /// Kept after InitializeBus so that ReinitBus can hand the same parameters back to the
        /// manager.
        /// </summary>
        private BusConnectionParameters _busConnectionParameters;

        private readonly IParticipantMonitoringMetricsManager _participantMonitoringMetricsManager;

        /// <summary>
        /// Set only when monitoring is enabled in the configuration; Dispose releases it before the
        /// manager.
        /// </summary>
        private IDisposable _monitoringHandle;

        public InternalDataMessageBusHandler(
            IAssemblyServiceContractManager assemblyServiceContractManager, 
            ILoggingManager loggingManager, 
            ILoggingApplicationHandler loggingApplicationHandler, 
            IExceptionHandler exceptionHandler, 
            IDdsNetworkSettingsFactory ddsNetworkSettingsFactory,
            IParticipantMonitoringMetricsManager participantMonitoringMetricsManager)
        {
            // All six dependencies are required; EnsureThat throws on a null argument before any
            // field is assigned.
            Ensure.That(assemblyServiceContractManager, "assemblyServiceContractManager").IsNotNull();
            Ensure.That(exceptionHandler, "exceptionHandler").IsNotNull();
            Ensure.That(loggingManager, "loggingManager").IsNotNull();
            Ensure.That(loggingApplicationHandler, "loggingApplicationHandler").IsNotNull();
            Ensure.That(ddsNetworkSettingsFactory, "ddsNetworkSettingsFactory").IsNotNull();
            Ensure.That(participantMonitoringMetricsManager, "participantMonitoringMetricsManager").IsNotNull();

            _assemblyServiceContractManager = assemblyServiceContractManager;
            _exceptionHandler = exceptionHandler;
            _loggingManager = loggingManager;
            _loggingApplicationHandler = loggingApplicationHandler;
            _ddsNetworkSettingsFactory = ddsNetworkSettingsFactory;
            _participantMonitoringMetricsManager = participantMonitoringMetricsManager;
        }

        /// <summary>
        /// Returns the data model assemblies added for a participant type: the assembly holding
        /// Heartbeat for ProcessingSystem, the one holding Marker for Mappers, and an empty
        /// sequence for any other type.
        /// </summary>
        private IEnumerable<string> GetPushedUnderneathAssemblies(IParticipantConfig participantConfig)
        {
            Ensure.That(participantConfig, "participantConfig").IsNotNull();

            var list = new List<string>();

            switch (participantConfig.ParticipantType)
            {
                case ParticipantType.ProcessingSystem:
                    {
                        list.Add(typeof(Heartbeat).Assembly.FullName);
                    }
                    break;
                case ParticipantType.Mappers:
                    {
                        list.Add(typeof(Marker).Assembly.FullName);
                    }
                    break;
            }

            // The list holds at most one entry here, so DistinctBy changes nothing for the current
            // cases.
            return list.DistinctBy(p => p);
        }

        /// <summary>
        /// Every known QoS value except Undefined becomes either a continuous-data or a
        /// state-information profile built by the manager's QoS parser, and the multicast group is
        /// then stamped on it. This needs _busNetworkManager, so InitializeBus must have run.
        /// Callers here pass no priority, so Normal is used. Example: Telemetry with group 3 gives
        /// a continuous-data profile whose MulticastGroup is 3.
        /// </summary>
        private AbstractQosProfile GetQosProfile(QosProfile qosProfile, int multiCastGroup, PublicationPriorityKind priority = PublicationPriorityKind.Normal)
        {
            AbstractQosProfile qos;
            switch (qosProfile)
            {
                // Profiles that are sent at once and not kept for late joiners map onto
                // continuous data, the ones kept for late joiners onto state information.
                case QosProfile.ContinuousDataDefault:
                case QosProfile.RealTime:
                case QosProfile.Telemetry:
                    qos = _busNetworkManager.QosParser.CreateContinuousDataQosProfile(priority);
                    break;
                case QosProfile.StateInformation:
                case QosProfile.StateInfo:
                case QosProfile.ControlState:
                case QosProfile.RenlarexBuiltinProfilesDefaultProfileKeepAll:
                case QosProfile.RenlarexBuiltinProfilesDefaultStateProfileKeepAll:
                    qos = _busNetworkManager.QosParser.CreateStateInformationQosProfile(priority);
                    break;
                // Undefined gets its own message, separate from the message for values that are
                // not listed at all.
                case QosProfile.Undefined:
                    throw new ArgumentException("QoS Undefined is not allowed for any topic.");
                default:
                    throw new ArgumentException($"Unknown QoS profile {qosProfile}.");
            }

            // The group is passed through unchanged; the heartbeat publisher passes -1 when no
            // group is configured.
            qos.MulticastGroup = multiCastGroup;

            return qos;
        }

        /// <summary>
        /// Re-raises the manager's connection status events from this object with the original
        /// sender and arguments, so listeners need no reference to the manager. The
        /// null-conditional invoke skips the call when nobody has subscribed.
        /// </summary>
        private void RaiseConnectionChanged(object sender, ConnectionStatusChangedEventArgs args)
        {
            ConnectionStatusChanged?.Invoke(sender, args);
        }

        public void InitializeBus(IParticipantConfig participantConfig)
        {
            Ensure.That(participantConfig, "participantConfig").IsNotNull();

            // Initialize the bus using the passed configuration settings
            _busNetworkManager = new BusNetworkManager();

            // Subscribed before Initialize is called, so every status change from that point on is
            // forwarded, including any raised during Initialize.
            _busNetworkManager.ConnectionStatusChanged += RaiseConnectionChanged;

            // Topology and failover values come from the participant configuration, while
            // transports, peers and network interfaces come from the network settings factory.
            // When MonitoringSettings is null, monitoring is off and the monitoring domain is 165.
            _busConnectionParameters =
                new BusConnectionParameters
                {
                    BusDomainId = participantConfig.Configuration.DomainId.Value,
                    BusPartitions = participantConfig.Configuration.Partitions.Select(p => p.GetBusPartitionDefinitionString()).ToList(),
                    FailoverStratum = participantConfig.Configuration.FailoverStratum.Value,
                    FailoverFailbackMode = participantConfig.Configuration.FailoverMode,
                    BusManagerRoleName = participantConfig.Configuration.FailoverGroupName,
                    BusManagerName = participantConfig.Configuration.ParticipantName,
                    AllowedTransports = _ddsNetworkSettingsFactory.GetAllowedTransports(NetworkSettingsUsage.TSF_DATA),
                    InitialPeers = _ddsNetworkSettingsFactory.GetInitialPeers(),
                    AllowedNetworkInterfacesUDPv4 = _ddsNetworkSettingsFactory.AllowedNicIpV4(),
                    AllowedNetworkInterfacesUDPv6 = _ddsNetworkSettingsFactory.AllowedNicIpV6(),
                    EnableMonitoring = participantConfig.Configuration.MonitoringSettings?.DmbMonitoringEnabled ?? false,
                    MonitoringDomainId = participantConfig.Configuration.MonitoringSettings?.DmbMonitoringDomainId ?? 165,
                    IsDebugMode = _ddsNetworkSettingsFactory.IsDebugMode,
                    FlowController = _ddsNetworkSettingsFactory.GetStateInfoFlowController(),
                    AllowedNetworkInterfacesUDPv4WAN = _ddsNetworkSettingsFactory.AllowedWanNicIpV4()
                };

            // The manager is initialized before the monitoring handle is created from it and
            // before any data models are registered.
            _busNetworkManager.Initialize(_exceptionHandler, _loggingManager, _busConnectionParameters);

            // Setup participant monitoring if enabled by configuration
            if (participantConfig.Configuration.MonitoringSettings?.DmbMonitoringEnabled ?? false)
            {
                // Uses the same condition as EnableMonitoring above, so a handle is created
                // exactly when monitoring was requested.
                _monitoringHandle = _participantMonitoringMetricsManager.CreateMonitoringHandle(_busNetworkManager);
            }
            
            // Register data models
            if (participantConfig.Configuration.DataModelAssemblies != null)
            {
                // Union merges the configured assemblies with the type-specific ones and drops
                // duplicates. Example: configured {A, H} plus added {H} gives {A, H}.
                var models = participantConfig.Configuration.DataModelAssemblies.Union(GetPushedUnderneathAssemblies(participantConfig));
                _assemblyServiceContractManager.SetDataModels(models);
            }
            else
            {
                // Without configured assemblies, only the type-specific ones are registered, and
                // that set is empty for participant types other than ProcessingSystem and Mappers.
                _assemblyServiceContractManager.SetDataModels(GetPushedUnderneathAssemblies(participantConfig));
            }

            _loggingApplicationHandler.Info("Init bus network");

            // Set last, so the methods that check it keep throwing unless every step above
            // completed without an exception.
            Initialized = true;
        }

        /// <summary>
        /// Builds a subscriber configuration typed on TTransport from the channel settings and lets
        /// the manager create the subscriber. The Ensure call throws if InitializeBus has not
        /// completed.
        /// </summary>
        public IBusParticipant CreateSubscriber<TTransport>(TransportChannelConfig configuration) 
            where TTransport : class, IDataTransportType, new()
        {
            Ensure.That(Initialized, "Initialized").Is(true);

            var conf = new DataSubscriberConfig<TTransport>
            {
                TopicName = configuration.TopicName,
                CoherentGroup = configuration.CoherentGroupName,
                QosProfile = GetQosProfile(configuration.QoS, configuration.MultiCastGroup)
            };

            var result = _busNetworkManager.CreateDataSubscriber(conf);

            return result;
        }

        public IBusParticipant CreatePublisher<TTransport>(TransportChannelConfig configuration) 
            where TTransport : class, IDataTransportType, new()
        {
            Ensure.That(Initialized, "Initialized").Is(true);

            // Unlike the subscriber and the replicator, the publisher replaces a null coherent
            // group name with an empty string.
            var conf = new DataPublisherConfig
            {
                TopicName = configuration.TopicName,
                CoherentGroup = configuration.CoherentGroupName ?? "",
                QosProfile = GetQosProfile(configuration.QoS, configuration.MultiCastGroup)
            };

            var result = _busNetworkManager.CreateDataPublisher<TTransport>(conf);

            return result;
        }

        /// <summary>
        /// Follows the same pattern as CreateSubscriber but with a replicator configuration; the
        /// coherent group name is passed through as it is.
        /// </summary>
        public IBusParticipant CreateReplicator<TTransport>(TransportChannelConfig configuration)
            where TTransport : class, IDataTransportType, new()
        {
            Ensure.That(Initialized, "Initialized").Is(true);
            
            var conf = new DataReplicatorConfig<TTransport>
            {
                TopicName = configuration.TopicName,
                CoherentGroup = configuration.CoherentGroupName,
                QosProfile = GetQosProfile(configuration.QoS, configuration.MultiCastGroup)
            };

            return _busNetworkManager.CreateDataReplicator(conf);
        }

		/// <summary>
		/// Only the argument is checked here, not Initialized; the call goes straight to the
		/// manager created by InitializeBus. CreateRemoteCommandSubscriber works the same way.
		/// </summary>
		public IRemoteCommandPublisher<TPayload> CreateRemoteCommandPublisher<TPayload>(RemoteCommandPublisherConfig remoteCommandPublisherConfig)
		{
			Ensure.That(remoteCommandPublisherConfig, "remoteCommandPublisherConfig").IsNotNull();

			return _busNetworkManager.CreateRemoteCommandPublisher<TPayload>(remoteCommandPublisherConfig);
		}

		/// <summary>
		/// Reports Undefined before InitializeBus and after Dispose, while no manager exists.
		/// </summary>
		public ConnectionStatus ConnectionStatus => _busNetworkManager?.ConnectionStatus ?? ConnectionStatus.Undefined;

		public IRemoteCommandSubscriber<TPayload> CreateRemoteCommandSubscriber<TPayload>(RemoteCommandSubscriberConfig<TPayload> remoteCommandSubscriberConfig)
		{
			Ensure.That(remoteCommandSubscriberConfig, "remoteCommandSubscriberConfig").IsNotNull();

			return _busNetworkManager.CreateRemoteCommandSubscriber(remoteCommandSubscriberConfig);
		}

		/// <summary>
		/// Raised through RaiseConnectionChanged with the sender and arguments that the manager
		/// supplied.
		/// </summary>
		public event EventHandler<ConnectionStatusChangedEventArgs> ConnectionStatusChanged;

		public void Connect()
        {
            Ensure.That(Initialized, "Initialized").Is(true);

            _busNetworkManager?.Connect();
		}

        /// <summary>
        /// Unlike Connect, this calls the manager without a null-conditional.
        /// </summary>
        public void Disconnect()
        {
            Ensure.That(Initialized, "Initialized").Is(true);

            _busNetworkManager.Disconnect();
        }

        public void PerformTakeover()
        {
            Ensure.That(Initialized, "Initialized").Is(true);

            _busNetworkManager?.PerformTakeover();
        }

        public void BeginCoherentSet()
        {
            Ensure.That(Initialized, "Initialized").Is(true);

            _busNetworkManager?.BeginCoherentSet();
        }

        public void EndCoherentSet()
        {
            Ensure.That(Initialized, "Initialized").Is(true);

            _busNetworkManager?.EndCoherentSet();
        }

        /// <summary>
        /// Returns false until the manager exists and reports itself initialized; only after that
        /// is the manager's own IsMaster read.
        /// </summary>
        public bool IsMaster
        {
            get
            {
                if (_busNetworkManager?.IsInitialized ?? false)
                {
                    return _busNetworkManager?.IsMaster ?? false;
                }

                return false;
            }
        }

        public bool FailoverSupport => _busNetworkManager?.FailoverSupport ?? false;

        public bool AutomaticFailover => _busNetworkManager?.AutomaticFailover ?? false;

        public bool AutomaticFailback => _busNetworkManager?.AutomaticFailback ?? false;

        /// <summary>
        /// Returns -2 while no manager exists.
        /// </summary>
        public int FailoverStratum => _busNetworkManager?.FailoverStratum ?? -2;

        /// <summary>
        /// Null when there is no manager or the manager has no monitoring info.
        /// </summary>
        public string MonitoringHandle
        {
            get
            {
                return _busNetworkManager?.MonitoringInfo?.MonitoringHandle;
            }
        }

        /// <summary>
        /// Set only by InitializeBus and never cleared, including by Dispose.
        /// </summary>
        public bool Initialized { get; private set; }


        /// <summary>
        /// Requires InitializeBus to have run, because add and remove go straight to the manager's
        /// event and no manager exists before then.
        /// </summary>
        public event EventHandler FailbackAccomplished
        {
            add
            {
                _busNetworkManager.FailbackAccomplished += value;
            }
            remove
            {
                _busNetworkManager.FailbackAccomplished -= value;
            }
        }

        /// <summary>
        /// Has the same precondition as FailbackAccomplished.
        /// </summary>
        public event EventHandler FailoverAccomplished
        {
            add
            {
                _busNetworkManager.FailoverAccomplished += value;
            }
            remove
            {
                _busNetworkManager.FailoverAccomplished -= value;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the monitoring handle first, then detaches the forwarding handler before
        /// disposing the manager and clearing the field. After that, the null-conditional members
        /// return their defaults, and a second call skips the manager block.
        /// </summary>
        protected virtual void Dispose(bool disposing) 
        {
            if (!disposing)
            {
                return;
            }

            _monitoringHandle?.Dispose();

            if (_busNetworkManager != null)
            {
                _busNetworkManager.ConnectionStatusChanged -= RaiseConnectionChanged;

                _busNetworkManager.Dispose();
                _busNetworkManager = null;
            }
        }

        /// <summary>
        /// Passes the parameters stored by InitializeBus back to the manager. It checks nothing
        /// itself, so the manager must already exist.
        /// </summary>
        public void ReinitBus()
        {
            _busNetworkManager.UpdateConnectionParameters(_busConnectionParameters);
        }
    }
}
