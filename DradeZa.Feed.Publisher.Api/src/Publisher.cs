/*
 * Is the public entry point for publishing. It builds on a container-backed service locator, and
 * its constructors choose how the timecode reader is registered. RegisterAdditionalServices wires
 * every publisher-side service into that container. Per-topic-group publisher managers are created
 * lazily under one lock and cached in a dictionary whose keys must already exist. Dispose takes
 * the same lock, disconnects each live manager and stops the heartbeat before the base cleanup
 * runs. ReinitFeed restarts the data bus and the query handlers in place without disposing the
 * instance.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

using EnsureThat;

using NLog;

using SimpleInjector;
using DradeZa.Feed.Infrastructure.Exceptions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin;
using DradeZa.Feed.Infrastructure.Interfaces.SampleComparer;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Models.Logging;
using DradeZa.Feed.Publisher.Api.ExternalServices;
using DradeZa.Feed.Publisher.Api.InternalServices;
using DradeZa.Feed.Publisher.Api.InternalServices.ExternalSignales;
using DradeZa.Feed.Publisher.Api.InternalServices.Injectors;
using DradeZa.Feed.Publisher.Api.InternalServices.Publishers;
using DradeZa.Feed.Publisher.Infrastructure;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.Injectors;
using DradeZa.Feed.Services.Exceptions;
using DradeZa.Feed.Services.External;
using DradeZa.Feed.Services.Internal;
using DradeZa.Feed.Services.Internal.Logging;
using DradeZa.Feed.Services.Internal.Monitoring;
using DradeZa.Feed.Services.Internal.PingPong;
using DradeZa.Feed.Services.Internal.RemoteAdmin;
using DradeZa.Feed.Services.Internal.SampleComparer;
using DradeZa.Feed.Timecode.Common;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;

namespace DradeZa.Feed.Publisher.Api
{
    /// <summary>
    /// This is the main (and only) interface for publishing data to the <see cref="DradeZa.Feed" />.
    /// </summary>
    [SuppressMessage(
        "Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "By design")]
    public partial class Publisher : TsfServiceLocator, IPublisher
    {
        private string _participantName;

        /// <summary>
        /// Passed to every publisher manager when GetOrCreatePublisherManager creates it.
        /// </summary>
        private ParticipantType _participantType;

        /// <summary>
        /// Milliseconds, i.e. 20 s. In Dispose, a manager connected for a shorter time triggers a
        /// warning before disconnecting. For example, a connection made 5 s earlier gives 5000 &lt;
        /// 20000, so it warns and still disconnects.
        /// </summary>
        private const int MIN_CONNECTION_TIME = 20000;

        /// <summary>
        /// Null when no logging manager is passed, because of the null-conditional access.
        /// </summary>
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        /// <summary>
        /// Guards both lazy manager creation and Dispose, so a manager cannot be created while
        /// disposal walks the dictionary.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Keyed by topic group name. A key with a null value means the group is known but no
        /// manager has been created yet. A missing key means the group does not exist.
        /// </summary>
        private readonly ConcurrentDictionary<string, IPublisherManager> _publisherManagers = new ConcurrentDictionary<string, IPublisherManager>();

        /// <summary>
        /// Every other constructor funnels into this one or the base. registerTimeCodeReader
        /// decides how ITimecodeReader enters the container, and modifyCoreRegistration is handed
        /// on to the base unchanged.
        /// </summary>
        private Publisher(
            ILoggingManager loggingManager,
            IMetricsLogger metricsLogger,
            Action<Container> registerTimeCodeReader,
            Action<Container> modifyCoreRegistration)
            : base(loggingManager, metricsLogger, registerTimeCodeReader, modifyCoreRegistration)
        {
            _loggingApplicationHandler = loggingManager?.DefaultLoggingApplicationHandler;
        }

        /// <summary>
        /// Same default network timecode reader as the public two-argument constructor, but it also
        /// lets the caller supply modifyCoreRegistration, which the public constructors pass as
        /// null.
        /// </summary>
        internal Publisher(
            ILoggingManager loggingManager,
            IMetricsLogger metricsLogger,
            Action<Container> modifyCoreRegistration)
            : base(
                loggingManager,
                metricsLogger,
                (container) =>
                {
                    container.RegisterSingleton<ITimecodeReader, QuamemexTimeCodeNetworkReader>();
                },
                modifyCoreRegistration)
        {
            _loggingApplicationHandler = loggingManager?.DefaultLoggingApplicationHandler;
        }

        public Publisher(
            ILoggingManager loggingManager,
            ITimecodeReader timeCodeReader,
            IMetricsLogger metricsLogger)
            : this(
                loggingManager,
                metricsLogger,
                (container) =>
                {
                    // The null check runs inside the registration callback, so a null reader is
                    // rejected when the base runs this callback rather than on entry to the
                    // constructor.
                    Ensure
                        .That(timeCodeReader, "timeCodeReader")
                        .IsNotNull();

                    container.RegisterInstance(timeCodeReader);
                },
                null)
        {
        }

        /// <summary>
        /// Without an explicit reader, the network timecode reader is registered as a singleton.
        /// </summary>
        public Publisher(ILoggingManager loggingManager, IMetricsLogger metricsLogger)
            : this(
                loggingManager,
                metricsLogger,
                (container) =>
                {
                    container.RegisterSingleton<ITimecodeReader, QuamemexTimeCodeNetworkReader>();
                },
                null)
        {
        }

        /// <summary>
        /// Do not verify container, we need to verify single instances.
        /// </summary>
        protected internal override void VerifyContainer()
        {
        }

        /// <inheritdoc/>
        protected internal override void RegisterAdditionalServices(Container container, ILoggingApplicationHandler loggingApplicationHandler)
        {
            // Most services here are singletons. The ones registered with plain Register are
            // transient, so the container builds a new one on every resolution.
            container.RegisterSingleton<ICoherentSetHandler, CoherentSetHandler>();
            container.RegisterSingleton<IInternalServiceFactory, InternalServicesFactory>();
            container.RegisterSingleton<IHeartbeatPublisher, InternalHeartbeatPublisher>();
            container.RegisterSingleton<IMonitoringEndpointManager, MonitoringEndpointManager>();
            container.RegisterSingleton<IMonitoringEndpointTimer, MonitoringEndpointTimer>();
            container.RegisterSingleton<IMonitoringEndpointPublisher, MonitoringEndpointPublisher>();
            container.RegisterSingleton<IMonitoringEndpointBusPublisher, MonitoringEndpointBusPublisher>();
            container.RegisterSingleton<IMonitoringEndpointProcessPublisher, MonitoringEndpointProcessPublisher>();
            container.RegisterSingleton<IMonitoringEndpointEnvironmentPublisher, MonitoringEndpointEnvironmentPublisher>();
            container.RegisterSingleton<IMonitoringEndpointTopicUsagePublisher, MonitoringEndpointTopicUsagePublisher>();
            container.RegisterSingleton<IPongService, PongService>();
            container.RegisterSingleton<ITimeBaseSignalHub, TimeBaseSignalHub>();
            container.RegisterSingleton<ITimeCodeSignalHub, TimeCodeSignalHub>();
            container.RegisterSingleton<ITimeBaseHandler, TimeBaseHandler>();
            container.RegisterSingleton<ITimeCodeHandler, ExternalServices.TimeCodeHandler>();
            container.RegisterSingleton<IInternalPublisherWrapperFactory, InternalPublisherWrapperFactory>();
            container.RegisterSingleton<IPublisherTransportChannelManager, InternalPublisherManager>();
            // Forwards to the IPublisherTransportChannelManager registration, so both interfaces
            // resolve to the same InternalPublisherManager instance.
            container.RegisterSingleton<ITransportChannelManager>(() => container.GetInstance<IPublisherTransportChannelManager>());
            container.RegisterSingleton<IStore, StdkLoggingStore>();
            container.RegisterSingleton<IMessageLoggingHandler, MessageLoggingHandler>();
            container.RegisterSingleton<ISampleComparerFactory, SampleComparerFactory>();
            container.RegisterSingleton<IRemoteCommandPublishHandler, RemoteCommandPublishHandler>();
            container.RegisterSingleton<IParticipantRemoteAdminManager, ParticipantRemoteAdminManager>();
            // Transient, so InternalHubManagerFactory.Create yields a new PublishHandler each
            // time.
            container.Register<IInternalHubManager, PublishHandler>();
            container.RegisterSingleton<IInternalHubManagerFactory, InternalHubManagerFactory>();
            // Transient, so each lazy creation in GetOrCreatePublisherManager gets its own
            // manager. The dictionary then keeps exactly one per topic group.
            container.Register<IInternalPublisherManager, PublisherManager>();
            container.Register<IFailoverHandler, PublisherFailoverHandler>();
            // Skips the call while the container is verifying. Otherwise it calls Initialize only
            // on handlers that also implement IInternalFailoverHandler, and others are left as
            // built.
            container.RegisterInitializer<IFailoverHandler>((x) =>
            {
                if (container.IsVerifying)
                {
                    return;
                }

                if (x is IInternalFailoverHandler fh)
                {
                    fh.Initialize();
                }
            });
            container.Register<IInternalDataHandler, ParticipantDataHandler>();
            container.RegisterSingleton<IConnectionHandler, ParticipantConnectionHandler>();
            container.Register<IInternalReceiveHandler, ParticipantReceiveHandler>();
            container.Register<IInternalRemoveHandler, ParticipantRemoveHandler>();
            container.Register<IInternalBulkOperationHandler, PublisherBulkOperationHandler>();
            container.RegisterSingleton<IBulkOperationFactory, BulkOperationFactory>();
            container.Register<IInternalQueryHandler, ParticipantQueryHandler>();
            // Resolves the connection-handler singleton and casts it with "as". If that instance
            // does not implement IInternalConnectionHandler, this registration yields null.
            container.RegisterSingleton<IInternalConnectionHandler>(() => container.GetInstance<IConnectionHandler>() as IInternalConnectionHandler);
            container.Register<IInternalStateInfoCleanHandler, StateInfoCleanHandler>();
            container.RegisterSingleton<IInjectorServiceFactory, InjectorServiceFactory>();
            container.Register<IInjectorService, InjectorService>();

            // Both injectors are singletons, and together they form the list that
            // InjectorServiceFactory receives.
            container.Collection.Register<IGeneralInjector>(
                new[]
                {
                    Lifestyle.Singleton.CreateRegistration<StfTimeInjector>(container),
                    Lifestyle.Singleton.CreateRegistration<QuamemexTimeCodeInjector>(container),
                });

            container.RegisterSingleton<DradeZa.Feed.Infrastructure.Interfaces.HealthState.IHealthStateHandler, DradeZa.Feed.Services.External.HealthStateHandler>();

            // As in the base: the meta-channel handler is initialized with the participant id and
            // then connects.
            container.RegisterInitializer<IMetaChannelHandler>(x =>
            {
                // ParticipantId is read when the initializer runs, so the handler gets whatever
                // value the property holds at first resolution.
                x.Initialize(ParticipantId);
                x.Connect();
            });

            // The ping service likewise receives ParticipantId at initialization.
            RegisterExtendedServiceInitializer<IPingService>((x) => x.Initialize(ParticipantId));
            container.RegisterSingleton<ISampleComparerExtendedService, ExtendedSampleComparerService>();
            RegisterExtendedServiceInitializer<ISampleComparerExtendedService>((x) => x.Initialize());
        }

        [SuppressMessage(
            "Maintainability",
            "CA1506:AvoidExcessiveClassCoupling",
            Justification = "By design")]
        private IPublisherManager GetOrCreatePublisherManager(string topicGroupName)
        {
            lock (_lock)
            {
                // Checked inside the lock so that initialization state and dictionary access are
                // seen together.
                if (!Initialized)
                {
                    throw new FeedNotInitializedException();
                }

                // Only names already present as keys are accepted. An unknown name throws instead
                // of adding an entry.
                if (!_publisherManagers.TryGetValue(topicGroupName, out var publisherManager))
                {
                    // This topic group name is not defined within the environment configuration
                    throw new TopicGroupNotExistException(topicGroupName);
                }

                // First request for a known group: a new transient manager is resolved,
                // initialized with the group name and participant type, then stored back. Later
                // calls return this cached instance.
                if (publisherManager == null)
                {
                    var internalPublisherManager = GetInstance<IInternalPublisherManager>();
                    internalPublisherManager.Initialize(topicGroupName, _participantType);
                    publisherManager = internalPublisherManager;

                    _publisherManagers[topicGroupName] = publisherManager;
                }

                return publisherManager;
            }
        }

        /// <inheritdoc/>
        public IParticipantConfig ParticipantConfig { get; internal set; }

        /// <inheritdoc/>
        public bool AttachModule<TModule>(TModule module) where TModule : ITsfModule
        {
            return RegisterModule(module);
        }

        /// <inheritdoc/>
        public IPublisherManager GetPublisherManager()
        {
            // Uses the entry stored under string.Empty, via the same lookup and lazy creation as
            // the named overload.
            return GetOrCreatePublisherManager(string.Empty);
        }

        /// <inheritdoc/>
        public IPublisherManager GetPublisherManager(string topicGroupName)
        {
            // Rejecting an empty name keeps a named call from ever reaching the string.Empty entry
            // that the parameterless overload uses.
            Ensure
                .That(topicGroupName, "topicGroupName")
                .IsNotEmpty();

            return GetOrCreatePublisherManager(topicGroupName);
        }

        protected override void Dispose(bool disposing)
        {
            // The actual implementation of the DisposePattern
            lock (_lock)
            {
                // Repeated Dispose calls return here without touching managers again.
                if (IsDisposed)
                {
                    return;
                }

                if (disposing)
                {
                    // Modules are released first, then each manager is disconnected. Entries still
                    // null (never created) are skipped by the null-conditional checks.
                    ReleaseModules();
                    foreach (var publisherManager in _publisherManagers)
                    {
                        // disconnect participant connection
                        if (publisherManager.Value?.ConnectionHandler?.Connected == true)
                        {
                            // Measured with local DateTime.Now against the handler's ConnectedAt.
                            var connectionPeriod = DateTime.Now.Subtract(publisherManager.Value.ConnectionHandler.ConnectedAt);

                            if (connectionPeriod.TotalMilliseconds < MIN_CONNECTION_TIME)
                            {
                                GetInstance<ILoggingApplicationHandler>()?.Warn($"Publisher {ParticipantConfig.Configuration.ParticipantName} " +
                                                                                $"had just a connection time of {connectionPeriod:g}. This might " +
                                                                                $"not have been enough time for the TSF Replicator. ");
                            }

                            publisherManager.Value?.ConnectionHandler?.Disconnect();
                        }
                    }

                    // Stop the heartbeat publisher
                    var heartbeatPublisher = GetInstance<IHeartbeatPublisher>();
                    // Heartbeat publishing is stopped before the instance is disposed.
                    heartbeatPublisher?.Stop();
                    heartbeatPublisher?.Dispose();
                }

                // Base cleanup runs last and still inside the lock, after the publisher-specific
                // teardown above.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Reinitializes the <see cref="DradeZa.Feed" />.
        /// Should be used within same process space.
        /// </summary>
        public void ReinitFeed()
        {
            var services = GetInstance<IInternalServiceFactory>();

            // The bus is disconnected before it and the transport channel manager are
            // reinitialized, and it reconnects only after every query handler has been reset.
            services.InternalDataMessageBusHandler.Disconnect();
            services.InternalDataMessageBusHandler.ReinitBus();
            services.TransportChannelManager.ReInitialize();

            // The cast of a null entry yields null, so groups whose manager was never created are
            // skipped.
            foreach (var internalPublisherManager in _publisherManagers)
            {
                ((IInternalPublisherManager)internalPublisherManager.Value)?.InternalQueryHandler.Reinit();
            }

            services.InternalDataMessageBusHandler.Connect();
        }

        /// <inheritdoc/>
        public string ParticipantId { get; private set; }

        /// <inheritdoc/>
        public bool IsMessageLoggingActive
        {
            // Each access resolves the message-logging singleton, so get and set act on the same
            // instance.
            get => GetInstance<IMessageLoggingHandler>().Activated;
            set => GetInstance<IMessageLoggingHandler>().Activated = value;
        }
    }
}
