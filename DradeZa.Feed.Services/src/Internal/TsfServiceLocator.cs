/*
 * Builds a SimpleInjector container with the feed's core services, verifies it, and then hands out
 * instances and extended services from it. The constructor runs in a fixed order: core
 * registrations, an optional time-code reader hook, additional services (which set Initialized),
 * an optional hook for changing registrations, and finally verification, each traced through the
 * logging manager. Per-locator logging handlers are kept in the LoggingManager's handler
 * dictionaries under this type's full name. Modules are registered into the container and a shared
 * list, then initialized or released one by one, and each failure is logged. Dispose disposes the
 * container.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using EnsureThat;
using SimpleInjector;
using Container = SimpleInjector.Container;
using SimpleInjector.Diagnostics;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.Internal;
using DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin;
using DradeZa.Feed.Infrastructure.Interfaces.SampleComparer;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Services.Internal.IocBehavior;
using DradeZa.Feed.Services.Internal.Logging;
using DradeZa.Feed.Services.Internal.Mapping;
using DradeZa.Feed.Services.Internal.Monitoring;
using DradeZa.Feed.Services.Internal.PingPong;
using DradeZa.Feed.Services.Internal.QueryExecutionDetails;
using DradeZa.Feed.Services.Internal.RemoteAdmin;
using DradeZa.Feed.Services.Internal.SampleComparer;
using DradeZa.Calvilia.Base.ExceptionHandling.Handler;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Handler;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.Manager;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;

namespace DradeZa.Feed.Services.Internal;

/// <summary>
///     This component is used to locate, initialize and maintain TSF services.
/// </summary>
public class TsfServiceLocator : IExtendedServiceLocator, IServiceLocator
{
    #region Constructor

    /// <summary>
    /// Passes null for both hooks, so only the core and additional registrations run before
    /// verification.
    /// </summary>
    public TsfServiceLocator(
        ILoggingManager loggingManager,
        IMetricsLogger metricsLogger)
        : this(loggingManager, metricsLogger, null, null)
    {
    }

    /// <summary>
    /// Lets a caller change registrations after all the built-in ones are in place but before
    /// Verify. No time-code reader hook is run.
    /// </summary>
    internal TsfServiceLocator(
        ILoggingManager loggingManager,
        IMetricsLogger metricsLogger,
        Action<Container> modifyCoreRegistration)
        : this(loggingManager, metricsLogger, null, modifyCoreRegistration)
    {
    }

    internal TsfServiceLocator(
        ILoggingManager loggingManager,
        IMetricsLogger metricsLogger,
        Action<Container> registerTimeCodeReader,
        Action<Container> modifyCoreRegistration)
    {
        // Only loggingManager is checked, because it is used for tracing right away. metricsLogger
        // is registered as given.
        EnsureThat.Ensure.That(loggingManager, nameof(loggingManager)).IsNotNull();
        var traceHandle = loggingManager.DefaultLoggingTraceHandler
                                        .Start("TsfServiceLocator register core services.");
        // The factory has to exist before RegisterCoreServices, because that method registers this
        // same factory instance and adds initializers to it. _container already exists here
        // because field initializers run before the constructor body.
        _extendedServiceFactory = new ExtendedServiceFactory(_container);
        RegisterCoreServices(loggingManager, metricsLogger);
        // Runs after the core services are registered and inside the same trace span.
        registerTimeCodeReader?.Invoke(_container);
        loggingManager.DefaultLoggingTraceHandler.Stop(traceHandle);

        traceHandle = loggingManager.DefaultLoggingTraceHandler.Start("TsfServiceLocator register scoped services.");
        // _loggingApplicationHandler is assigned in RegisterCoreServices, so this call must come
        // after that method.
        RegisterAdditionalServices(_container, _loggingApplicationHandler);
        loggingManager.DefaultLoggingTraceHandler.Stop(traceHandle);

        // Must run before VerifyContainer so that its changes are part of what gets verified.
        modifyCoreRegistration?.Invoke(_container);

        traceHandle = loggingManager.DefaultLoggingTraceHandler.Start("TsfServiceLocator verify registrations.");
        // Verify builds every registered component, so a registration that cannot be resolved
        // throws here and the constructor fails. Container initializers added earlier, such as the
        // meta channel handler's Initialize and Connect, can run during this step.
        VerifyContainer();
        loggingManager.DefaultLoggingTraceHandler.Stop(traceHandle);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Works only when loggingManager is the concrete LoggingManager. The delegate picks which
    /// handler dictionary to use. If the name is missing, a TLogHandler is created through
    /// Activator with the name and the default application handler's output configurations, then
    /// stored and returned. If the name is present, the stored entry is returned. For example, a
    /// second locator of the same type finds the first one's handler under the same full name and
    /// reuses it. TLogHandler needs a constructor that takes those two arguments.
    /// </summary>
    private TLogHandlerInterface CreateLoggingHandlerIfNeeded<TLogHandlerInterface, TLogHandler, TStdkLogHandler>(ILoggingManager loggingManager, string logHandlerName, Func<LoggingManager, IDictionary<string, TStdkLogHandler>> getHandlersDictionary)
        where TLogHandler : TStdkLogHandler
        where TStdkLogHandler : TLogHandlerInterface
    {
        if (loggingManager is LoggingManager manager)
        {
            var handlersDictionary = getHandlersDictionary(manager);
            if (!handlersDictionary.ContainsKey(logHandlerName))
            {
                var handler = (TLogHandler)
                              Activator.CreateInstance(typeof(TLogHandler), logHandlerName,
                                                       manager.DefaultLoggingApplicationHandler.LoggingOutputConfigurations);
                handlersDictionary.Add(logHandlerName, handler);
                return handler;
            }

            return (TLogHandlerInterface)handlersDictionary[logHandlerName];
        }

        // For any other ILoggingManager this returns null for reference types, and callers fall
        // back to the manager's default handler.
        return default(TLogHandler);
    }

    /// <summary>
    /// Returns the per-locator trace handler for a concrete LoggingManager, otherwise the manager's
    /// default trace handler.
    /// </summary>
    private ILoggingTraceHandler GetLoggingTraceHandler(ILoggingManager loggingManager)
    {
        if (loggingManager is LoggingManager)
        {
            var traceHandler = CreateLoggingHandlerIfNeeded<ILoggingTraceHandler, ParticipantTraceHandler, LoggingTraceHandler>(
                loggingManager, GetType().FullName, logManager => logManager.OtherLoggingTraceHandlers.Value);
            return traceHandler;
        }

        return loggingManager.DefaultLoggingTraceHandler;
    }

    /// <summary>
    /// Same choice as GetLoggingTraceHandler, made for the application handler.
    /// </summary>
    private ILoggingApplicationHandler GetLoggingApplicationHandler(ILoggingManager loggingManager)
    {
        if (loggingManager is LoggingManager)
        {
            var appHandler = CreateLoggingHandlerIfNeeded<ILoggingApplicationHandler, ParticipantApplicationHandler, LoggingApplicationHandler>(
                loggingManager, GetType().FullName, logManager => logManager.OtherLoggingApplicationHandlers.Value);
            return appHandler;
        }

        return loggingManager.DefaultLoggingApplicationHandler;
    }

    #endregion

    #region Methods

    private void RegisterCoreServices(ILoggingManager loggingManager, IMetricsLogger metricsLogger)
    {
        // Property injection is controlled by PropertySelectionBehavior with SimpleInjectProperty.
        // It is set before any registration is made.
        _container.Options.PropertySelectionBehavior = new PropertySelectionBehavior<SimpleInjectProperty>();
        _container.RegisterInstance(loggingManager);
        // The ?? falls back to the default trace handler when the manager is not a LoggingManager.
        _container.RegisterInstance(CreateLoggingHandlerIfNeeded<ILoggingTraceHandler, ParticipantTraceHandler, LoggingTraceHandler>(
                                        loggingManager, GetType().FullName, logManager => logManager.OtherLoggingTraceHandlers.Value)
                                    ?? loggingManager.DefaultLoggingTraceHandler);

        // Kept in a field because RegisterAdditionalServices and the module methods log through
        // it.
        _loggingApplicationHandler = CreateLoggingHandlerIfNeeded<ILoggingApplicationHandler, ParticipantApplicationHandler, LoggingApplicationHandler>(
                                         loggingManager, GetType().FullName, logManager => logManager.OtherLoggingApplicationHandlers.Value)
                                     ?? loggingManager.DefaultLoggingApplicationHandler;
        
        _container.RegisterInstance(_loggingApplicationHandler);
        _container.RegisterSingleton<IParticipantLogHandler, ParticipantLoggingManager>();

        _container.RegisterInstance(typeof(IMetricsLogger), metricsLogger);
        _container.RegisterSingleton<ITsfMonitoringMetricsFactory, TsfMonitoringMetricsFactory>();
        // No lifestyle is given, so this is transient: each resolve gets a new
        // TsfMonitoringMetrics.
        _container.Register<ITsfMonitoringMetrics, TsfMonitoringMetrics>();
        _container.RegisterSingleton<IParticipantMonitoringMetricsManager, ParticipantMonitoringManager>();

        _container.RegisterInstance<IExceptionHandler>(new ExceptionHandler());

        // Register AssemblyServiceContactHandler
        _container.RegisterSingleton<IAssemblyServiceContractManager, AssemblyServiceContractManager>();

        // A single list instance is shared by every consumer of IList<ITsfAssemblyLoadContext>.
        _container.RegisterInstance<IList<ITsfAssemblyLoadContext>>(new List<ITsfAssemblyLoadContext>());

        // The factory delegate passes this container into the manager.
        _container.RegisterSingleton<IAssemblyLoadContextManager>
        (
            () => new AssemblyLoadContextManager(_container)
        );

        _container.RegisterSingleton<IInternalDataMessageBusHandler, InternalDataMessageBusHandler>();
        _container.RegisterSingleton<IAssemblyWrapper, AssemblyWrapper>();
        _container.RegisterSingleton<IExecutionPlanBuilder, ExecutionPlanBuilder>();

        _container.RegisterSingleton<ILifeTimeTimer, LifeTimeService>();

        _container.RegisterSingleton<IMapperService, MappingService>();

        _container.RegisterSingleton<IDdsNetworkSettingsFactory, DdsNetworkSettingsFactory>();

        _container.RegisterInstance(_extendedServiceFactory);

        _container.RegisterSingleton<IAdditionalHandlerFactory, AdditionalHandlerFactory>();

        // Registered as an instance, so the list that InitializeModules and ReleaseModules resolve
        // is the same list that RegisterModule appends to.
        _container.RegisterInstance(_tsfModules);

        _container.RegisterSingleton<IPingService, PingService>();
        _container.RegisterSingleton<IRemoteAdminNotificationService, RemoteAdminNotificationService>();
        // The transient registration is built explicitly so that the disposable-transient warning
        // can be suppressed. The container does not dispose transients, so every consumer must
        // dispose its own reader.
        var monitoringEndpoint = Lifestyle.Transient.CreateRegistration<MonitoringEndpointReader>(_container);
        _container.AddRegistration(typeof(IMonitoringReader), monitoringEndpoint);
        monitoringEndpoint.SuppressDiagnosticWarning(DiagnosticType.DisposableTransientComponent,
                                                     "Consumer should handle the lifestyle on there own.");

        // Resolves through IInternalMetaChannelHandler, so both interfaces share the one
        // MetaChannelHandler singleton.
        _container.RegisterSingleton<IMetaChannelHandler>(() => _container.GetInstance<IInternalMetaChannelHandler>());
        _container.RegisterSingleton<IInternalMetaChannelHandler, MetaChannelHandler>();
        _container.RegisterSingleton<IMetaChannelPublisher, MetaChannelPublisher>();
        _container.RegisterSingleton<IInternalMetaChannelSubscriber, MetaChannelSubscriber>();
        // Same aliasing as above: IMetaChannelSubscriber returns the
        // IInternalMetaChannelSubscriber singleton.
        _container.RegisterSingleton<IMetaChannelSubscriber>(GetInstance<IInternalMetaChannelSubscriber>);
        var metaChannelManagerRegistration = Lifestyle.Transient.CreateRegistration<MetaChannelManager>(_container);
        _container.AddRegistration(typeof(IMetaChannelManager), metaChannelManagerRegistration);
        metaChannelManagerRegistration.SuppressDiagnosticWarning(DiagnosticType.DisposableTransientComponent,
                                                                 "Consumer should handle the lifestyle on there own.");

        // Added to the extended service factory, not the container, unlike the container
        // initializers in RegisterAdditionalServices.
        _extendedServiceFactory.RegisterInitializer<IMetaChannelManager>(x => x.Initialize());
    }

    /// <summary>
    /// Virtual, so a derived class can replace or skip verification.
    /// </summary>
    protected internal virtual void VerifyContainer() => _container.Verify();

    protected internal virtual void RegisterAdditionalServices(Container container, ILoggingApplicationHandler loggingApplicationHandler)
    {
        // A new GUID for each locator. The closures below capture it, so the meta channel handler
        // and the ping service receive the same participant id.
        var participantId = Guid.NewGuid().ToString();
        container.RegisterSingleton<ITsfServiceLocatorConfiguration, ServiceLocatorConfigurationService>();
        container.RegisterInitializer<ITsfServiceLocatorConfiguration>(x => x.Initialize());

        // When the container creates the handler, it is initialized with the id before it
        // connects.
        container.RegisterInitializer<IMetaChannelHandler>(x =>
                                                           {
                                                               x.Initialize(participantId);
                                                               x.Connect();
                                                           });
        container.RegisterSingleton<ISampleComparerFactory, SampleComparerFactory>();
        container.RegisterSingleton<ISampleComparerExtendedService, ExtendedSampleComparerService>();
        _extendedServiceFactory.RegisterInitializer<IPingService>(x => x.Initialize(participantId));
        _extendedServiceFactory.RegisterInitializer<IMetaChannelSubscriber>(x => x.Initialize());
        _extendedServiceFactory.RegisterInitializer<ISampleComparerExtendedService>(x => x.Initialize());
        // GetExtendedService rejects every call until this is true. An override of this method
        // that skips the base call must set it itself.
        Initialized = true;
    }

    /// <summary>
    /// Modules run in list order. A module that throws is logged and skipped, and the rest still
    /// initialize. Nothing is rethrown.
    /// </summary>
    protected internal void InitializeModules(IParticipantConfig participantConfig)
    {
        GetInstance<IList<ITsfModule>>()
           .ForEach(x =>
                    {
                        try
                        {
                            x.Initialize(participantConfig);
                            _loggingApplicationHandler.Info($"Additional module {x.GetType().FullName} initialized.");
                        }
                        catch (Exception exception)
                        {
                            _loggingApplicationHandler.Error(exception, $"Fail to initialize additional module {x.GetType().FullName}");
                        }
                    });
    }

    /// <summary>
    /// Mirrors InitializeModules: each Release failure is logged, and the remaining modules are
    /// still released.
    /// </summary>
    protected internal void ReleaseModules()
    {
        GetInstance<IList<ITsfModule>>()
           .ForEach(x =>
                    {
                        try
                        {
                            x.Release();
                            _loggingApplicationHandler.Info($"Additional module {x.GetType().FullName} released.");
                        }
                        catch (Exception exception)
                        {
                            _loggingApplicationHandler.Error(exception, $"Fail to release additional module {x.GetType().FullName}");
                        }
                    });
    }

    /// <summary>
    /// The module is added to the list only when its Register returns true. An exception is logged
    /// and reported as false, so the module is not added.
    /// </summary>
    protected internal bool RegisterModule<TModule>(TModule module) where TModule : ITsfModule
    {
        try
        {
            var result = module.Register(_container);

            if (result)
            {
                _tsfModules.Add(module);
            }

            return result;
        }
        catch (Exception exception)
        {
            _loggingApplicationHandler.Error(exception, $"Error while registration of additional module {typeof(TModule).FullName}.");
            return false;
        }
    }

    public TExtendedService GetExtendedService<TExtendedService>()
        where TExtendedService : class, IExtendedService
    {
        // EnsureThat throws when Initialized is false.
        EnsureThat.Ensure.That(Initialized, nameof(Initialized)).Is(true);
        return _container?.GetInstance<IExtendedServiceFactory>().GetExtendedService<TExtendedService>();
    }

    /// <summary>
    /// The explicit interface member forwards to the protected GetInstance.
    /// </summary>
    TService IServiceLocator.GetInstance<TService>() => GetInstance<TService>();

    /// <summary>
    /// For a type with no registration, SimpleInjector throws instead of returning null.
    /// </summary>
    protected TService GetInstance<TService>() where TService : class => _container?.GetInstance<TService>();

    /// <summary>
    ///     This method registers exntended service initializer if such service was not initiliazed yet.
    /// </summary>
    /// <typeparam name="TExtendedService">Extended service to register initializer for.</typeparam>
    /// <param name="initializer">Initializer to add.</param>
    protected void RegisterExtendedServiceInitializer<TExtendedService>(Action<TExtendedService> initializer) where TExtendedService : IExtendedService => _extendedServiceFactory.RegisterInitializer(initializer);

    #endregion

    #region Destructor/dispose

    public void Dispose()
    {
        Dispose(true);
    }

    /// <summary>
    /// The container is disposed only on the first call with disposing true. IsDisposed is set even
    /// when disposing is false.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing && !IsDisposed)
        {
            _container?.Dispose();
        }

        IsDisposed = true;
    }

    #endregion

    #region Privates

    /// <summary>
    /// Created during field initialization, so it exists before any constructor code runs.
    /// </summary>
    private readonly Container _container = new();
    /// <summary>
    /// Only appended to by RegisterModule. The same instance is registered in the container.
    /// </summary>
    private IList<ITsfModule> _tsfModules = new List<ITsfModule>();

    #endregion

    #region Properties

    /// <summary>
    /// Set at the end of RegisterAdditionalServices and checked by GetExtendedService.
    /// </summary>
    public virtual bool Initialized { get; protected set; }

    public bool IsDisposed { get; protected set; }

    #endregion

    #region Fields declarations

    /// <summary>
    /// Assigned once in the main constructor, before any registration.
    /// </summary>
    private readonly IExtendedServiceFactory _extendedServiceFactory;
    /// <summary>
    /// Holds the per-locator or default application handler chosen in RegisterCoreServices.
    /// </summary>
    private ILoggingApplicationHandler _loggingApplicationHandler;

    #endregion
}
