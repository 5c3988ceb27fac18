/*
 * Hosts the backend in ASP.NET Core while Castle Windsor owns the application components. Run
 * creates the Windsor container and swaps in Windsor-backed activators for hubs and controllers.
 * After the host is built, BuildContainer registers infrastructure, logging and the module
 * installers, and MapHubs exposes every hub the container knows. The static container is shared by
 * every step, including the SignalR options callback and the shutdown hook. If the database step
 * fails, no hub or controller is mapped, and a catch-all handler returns the error text instead.
 * AutoMapper starts with a base profile and is rebuilt once every module's profiles are
 * registered.
 */
using AutoMapper;
using AutoMapper.Configuration;
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.Windsor.Installer;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.Manager;
using DradeZa.Calvilia.Base.Logging.Model;
using MelbeVex.Database;
using MelbeVex.Database.Helper;
using MelbeVex.HubDispatcher;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Infrastructure.ExceptionManagement;
using MelbeVex.Settings;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Newtonsoft.Json;
using NLog.Extensions.Logging;
using ServiceContracts.SignalR;

namespace MelbeVex.Backend.AutoStart
{
    /// <summary>
    /// The backend program: builds the Windsor container the way the older OWIN start
    /// (MelbeVex.Iis' Startup) does, and serves every hub at /signalr/&lt;hubName&gt; with the
    /// Newtonsoft JSON protocol, plus the Web API controllers.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// App settings key for the log folder. An empty value gets the default folder written back
        /// to the settings.
        /// </summary>
        private const string LOG_PATH = "LogPath";
        /// <summary>
        /// Assigned in Run before the host is built. It is then read by every helper and by
        /// callbacks that run later.
        /// </summary>
        private static IWindsorContainer _container;
        /// <summary>
        /// Created in InitLogging and disposed in the shutdown hook.
        /// </summary>
        private static LoggingManager _loggingManager;
        /// <summary>
        /// Kept from Run until InitModules calls it, just before the module installers run.
        /// </summary>
        private static Action<IWindsorContainer> _beforeModules;

        /// <summary>
        /// The module parts, in the older start's order. A part that compiles is added here with
        /// one line (FromAssembly.Containing&lt;SomeHub&gt;()).
        /// </summary>
        private static IWindsorInstaller[] ModuleInstallers() =>
        [
            FromAssembly.This(),
            FromAssembly.Containing<SettingsHub>(),
            FromAssembly.Containing<DatabaseHub>(),
            FromAssembly.Containing<MelbeVex.CompetitionManagement.CompetitionHub>(),
            FromAssembly.Containing<MelbeVex.People.PeopleHub>(),
            FromAssembly.Containing<MelbeVex.RunSegment.RunSegmentHub>(),
            FromAssembly.Containing<MelbeVex.Calculation.Calculator.ExecutedProgramCalc>(),
            FromAssembly.Containing<MelbeVex.Validator.Basic.GeneralValidationProgram>(),
            FromAssembly.Containing<MelbeVex.Print.PrintHub>(),
            FromAssembly.Containing<MelbeVex.Hovtp.HovtpHub>(),
            FromAssembly.Containing<MelbeVex.Odf.OdfHub>(),
            FromAssembly.Containing<MelbeVex.Welvitor.OlympicBroadcastServiceHub>(),
            FromAssembly.Containing<MelbeVex.ExpertLegacy.ExpertTcpClient>(),
            FromAssembly.Containing<MelbeVex.IsuCalcFsLegacy.IsuCalcFsLegacyHub>(),
            FromAssembly.Containing<MelbeVex.RazorEngine.Services.IRazorTemplateService>(),
            FromAssembly.Containing<MelbeVex.Website.WebsiteHub>(),
            FromAssembly.Containing<MelbeVex.Television.TelevisionHub>(),
            FromAssembly.Containing<MelbeVex.Led.LedHub>(),
            FromAssembly.Containing<MelbeVex.Csv.CsvHub>(),
            FromAssembly.Containing<MelbeVex.TextOutput.TextOutputHub>(),
            FromAssembly.Containing<MelbeVex.Osis.OsisHub>(),
            FromAssembly.Containing<MelbeVex.SkatingArchive.SkatingArchiveHub>(),
            FromAssembly.Containing<MelbeVex.RestApi.Hubs.LanrotroHub>(),
            FromAssembly.Containing<MelbeVex.ScoringInterface.ScoringInterfaceHub>(),
        ];

        /// <summary>
        /// The ScoreBoard for UserMode.Federation (FederationScoreBoardControlHub,
        /// MelbeVex.FederationScoreBoard).
        /// </summary>
        private static IWindsorInstaller[] FederationScoreBoardInstallers() =>
        [
            FromAssembly.Containing<MelbeVex.FederationScoreBoard.FederationScoreBoardControlHub>(),
        ];

        /// <summary>
        /// The ScoreBoard for every other user mode (OlympicScoreBoardControlHub, MelbeVex.ScoreBoard).
        /// </summary>
        private static IWindsorInstaller[] OlympicScoreBoardInstallers() =>
        [
            FromAssembly.Containing<MelbeVex.ScoreBoard.OlympicScoreBoardControlHub>(),
        ];

        /// <summary>
        /// Installed after whichever ScoreBoard part was chosen and before the TimingScoringFeed
        /// part.
        /// </summary>
        private static IWindsorInstaller[] HubDispatcherInstallers() =>
        [
            FromAssembly.Containing<ScoreBoardControlHub>(),
        ];

        /// <summary>
        /// TimingScoringFeedHub (MelbeVex.TimingScoringFeed): always served; its feed methods and the
        /// bus check the TimingScoringFeed purchase themselves.
        /// </summary>
        private static IWindsorInstaller[] TimingScoringFeedInstallers() =>
        [
            FromAssembly.Containing<MelbeVex.TimingScoringFeed.TimingScoringFeedHub>(),
        ];

        public static void Main(string[] args)
        {
            // Passing null means InitModules skips the pre-module hook.
            Run(args, null);
        }

        /// <summary>
        /// Starts the program. <paramref name="beforeModules"/> may register components before the
        /// module parts install theirs (the first registration of a service is the one resolved);
        /// Main passes none.
        /// </summary>
        public static void Run(string[] args, Action<IWindsorContainer> beforeModules)
        {
            // Stored first, because InitModules reads it much later, during BuildContainer.
            _beforeModules = beforeModules;
            // appsettings.json is read beside the program, wherever it is started from.
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });

            // The container is created before the web host, so that this same instance can be put
            // into ASP.NET Core's service collection below.
            var kernel = new DefaultKernel(new InlineDependencyPassingDependencyResolver(), new Castle.Windsor.Proxy.DefaultProxyFactory());
            var container = new WindsorContainer(kernel, new DefaultComponentInstaller());
            _container = container;

            builder.Services.AddSingleton<IWindsorContainer>(container);
            builder.Services.AddSingleton(new WindsorServiceProviderIsService(container));
            // SignalR creates hubs through its open generic IHubActivator<>. Registering
            // WindsorHubActivator<> for it covers every hub type at once.
            builder.Services.AddSingleton(typeof(IHubActivator<>), typeof(WindsorHubActivator<>));
            builder.Services
                .AddSignalR(options =>
                {
                    // Detailed errors send exception messages to clients. A null maximum receive
                    // size removes SignalR's limit on incoming messages.
                    options.EnableDetailedErrors = true;
                    options.MaximumReceiveMessageSize = null;
                    // The filters are resolved from _container, so this needs the registrations
                    // that BuildContainer makes.
                    AddHubFilters(options);
                })
                .AddNewtonsoftJsonProtocol(options =>
                {
                    // Auto writes $type only where the runtime type differs from the declared one,
                    // so polymorphic payloads keep their concrete type. Both ends must use the
                    // same setting.
                    options.PayloadSerializerSettings.TypeNameHandling = TypeNameHandling.Auto;
                });
            // Controllers are discovered only in these two assemblies.
            builder.Services.AddControllers().AddApplicationPart(typeof(SettingsHub).Assembly).AddApplicationPart(typeof(MelbeVex.Odf.Controller.OdfController).Assembly);
            // Replaces the default controller activator, so controllers are created through the
            // Windsor-backed activator.
            builder.Services.Replace(Microsoft.Extensions.DependencyInjection.ServiceDescriptor.Singleton<IControllerActivator, WindsorControllerActivator>());

            // After Build, app.Services exists, which the hub context factories in
            // RegisterHubContexts rely on.
            var app = builder.Build();

            // The settings file name comes from the host configuration: appsettings.json beside
            // the program, or the command line arguments.
            if (BuildContainer(app, builder.Configuration[Settings.Configuration.ConfigurationHelper.SETTINGS_FILE_NAME_CONFIG_KEY]))
            {
                // Reached only when the database step succeeded. Otherwise ServeError has already
                // installed the catch-all handler.
                MapHubs(app);
                app.MapControllers();
            }

            app.Lifetime.ApplicationStopping.Register(() =>
            {
                // ILoggingWrapper is registered before the database step, so this resolves even
                // when startup failed there.
                _container.Resolve<ILoggingWrapper>().Info("App disposing");
                // The IsDisposed check keeps the manager from being disposed twice.
                if (_loggingManager != null && !_loggingManager.IsDisposed)
                {
                    _loggingManager.Dispose();
                }
            });

            // Blocks until the host shuts down.
            app.Run();
        }

        /// <summary>
        /// Returns false when the database could not be reached or updated; the program then
        /// answers every request with the reason, as the older start does.
        /// </summary>
        private static bool BuildContainer(WebApplication app, string settingsFileName)
        {
            // The container registers itself, so components can take IWindsorContainer as a
            // dependency.
            _container.Register(Component.For<IWindsorContainer>().Instance(_container).LifestyleSingleton());
            // With deferred start, a startable whose dependencies are not yet registered waits and
            // starts once later registrations complete it.
            _container.AddFacility<StartableFacility>(facility => { facility.DeferredTryStart(); });
            _container.AddFacility<TypedFactoryFacility>();
            // Registers a mapper with only the base profile, so components resolved while the
            // modules install already get an IMapper. InitAllAutoMapper replaces it later.
            InitDefaultAutoMapper();
            // settingsFileName is supplied by name as a constructor argument.
            _container.Register(Component.For<IConfigurationHelper, Settings.Configuration.ConfigurationHelper>()
                .DependsOn(Dependency.OnValue("settingsFileName", settingsFileName)).LifestyleSingleton());
            _container.Register(Component.For<IOutputNames, OutputNames>().LifestyleTransient());
            _container.Register(Component.For<IUnitErrorInformation, UnitErrorInformation>().LifestyleTransient());
            // Must follow the IConfigurationHelper registration, because InitLogging resolves it
            // to find the log folder.
            InitLogging();
            _container.Register(Component.For<ApplicationEnvironment>().LifestyleSingleton());
            _container.Register(Component.For<Microsoft.Extensions.Logging.ILoggerProvider>()
                .Instance(new NLogLoggerProvider()).LifestyleSingleton());
            // Singletons, so one instance of each filter serves every hub and call.
            _container.Register(
                Component.For<AuthenticationHubFilter>().LifestyleSingleton(),
                Component.For<AuthorizeClientsFilter>().LifestyleSingleton(),
                Component.For<ValidationHubFilter>().LifestyleSingleton(),
                Component.For<MainBackupHubFilter>().LifestyleSingleton(),
                Component.For<HubExceptionFilter>().LifestyleSingleton());

            try
            {
                // Start() makes the updater run as soon as it can be resolved, so database
                // failures surface inside this try, as do failures thrown while the modules
                // install.
                _container.Register(Component.For<IDatabaseUpdater, DatabaseUpdater>().LifestyleSingleton().Start());
                InitModules();
            }
            catch (DbUpdateException ex)
            {
                // The container is left partly filled. No hub contexts are registered and the full
                // mapper is not built.
                ServeError(app, "Could not Update Database: " + Environment.NewLine + " " + ex.Message);
                return false;
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                ServeError(app, "Database connection string is not correct: " + ex.Message);
                return false;
            }

            // Runs only after every module is installed, so the set of hub types is complete.
            RegisterHubContexts(app);
            // Must follow InitModules, because the module profiles are registered by the
            // installers.
            InitAllAutoMapper();
            return true;
        }

        private static void ServeError(WebApplication app, string message)
        {
            // Logging works here because InitLogging runs before the try.
            _container.Resolve<ILoggingWrapper>().Error(message);
            // This terminal handler answers every request with the message as plain text. It is
            // the request-pipeline Run, not the host's Run.
            app.Run(context =>
            {
                context.Response.ContentType = "text/plain";
                return context.Response.WriteAsync(message);
            });
        }

        private static void InitModules()
        {
            // Components registered by the hook come first, so they win over later registrations
            // of the same service.
            _beforeModules?.Invoke(_container);
            _container.Install(ModuleInstallers());

            // Resolved only to choose the ScoreBoard part, and released at the end once the choice
            // is made.
            var permission = _container.Resolve<IPermissionManagement>();
            // Example: UserMode.Federation installs the FederationScoreBoard part; any other mode
            // installs the Olympic ScoreBoard part.
            _container.Install(permission.GetUserMode() == UserMode.Federation
                ? FederationScoreBoardInstallers()
                : OlympicScoreBoardInstallers());

            _container.Install(HubDispatcherInstallers());
            _container.Install(TimingScoringFeedInstallers());
            _container.Release(permission);
        }

        /// <summary>
        /// Runs when SignalR first reads its options, after the container is built. The main/backup
        /// filter needs the connection handling of the RunSegment part; until that part is
        /// installed it is left out (without the purchased feature it passes every call through).
        /// </summary>
        private static void AddHubFilters(HubOptions options)
        {
            // SignalR runs filters in the order they are added: authentication first, and the
            // exception filter last, closest to the hub method.
            options.AddFilter(_container.Resolve<AuthenticationHubFilter>());
            options.AddFilter(_container.Resolve<AuthorizeClientsFilter>());
            options.AddFilter(_container.Resolve<ValidationHubFilter>());
            // CurrentState is Valid only when all of the filter's dependencies can be resolved. A
            // missing handler gives null, which also fails this test.
            if (_container.Kernel.GetHandler(typeof(MainBackupHubFilter))?.CurrentState == HandlerState.Valid)
            {
                options.AddFilter(_container.Resolve<MainBackupHubFilter>());
            }
            else
            {
                _container.Resolve<ILoggingWrapper>().Warn(null, "MainBackupHubFilter not added: its dependencies are not installed.");
            }
            options.AddFilter(_container.Resolve<HubExceptionFilter>());
        }

        private static IEnumerable<Type> HubTypes()
        {
            // Covers every registered component whose implementation is a concrete Hub. Distinct
            // removes a hub registered under several services. ToList fixes the list before
            // callers register more components.
            return _container.Kernel.GetAssignableHandlers(typeof(object))
                .Select(handler => handler.ComponentModel.Implementation)
                .Where(type => typeof(Hub).IsAssignableFrom(type) && !type.IsAbstract)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Gives Windsor components the hub contexts (IHubContext&lt;THub&gt; and, for a
        /// Hub&lt;TClient&gt;, IHubContext&lt;THub, TClient&gt;) that ASP.NET Core's SignalR holds.
        /// </summary>
        private static void RegisterHubContexts(WebApplication app)
        {
            // One batch: the startables waiting for hub contexts start only once every context is
            // there, so none of them builds a singleton that misses a later hub's context.
            var registrations = new List<IRegistration>();
            foreach (var hubType in HubTypes())
            {
                // Example: class FooHub : Hub<IFooClient> yields IHubContext<FooHub> and
                // IHubContext<FooHub, IFooClient>. Walking the base types finds Hub<T> even
                // through an intermediate base class.
                var contextTypes = new List<Type> { typeof(IHubContext<>).MakeGenericType(hubType) };
                for (var type = hubType; type != null; type = type.BaseType)
                {
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Hub<>))
                    {
                        contextTypes.Add(typeof(IHubContext<,>).MakeGenericType(hubType, type.GetGenericArguments()[0]));
                    }
                }
                // Context types already registered, for example by a module, are left as they are.
                foreach (var contextType in contextTypes.Where(contextType => !_container.Kernel.HasComponent(contextType)))
                {
                    // The factory asks ASP.NET Core's services on first resolution, and the
                    // singleton lifestyle then keeps that instance. Each lambda captures its own
                    // loop variable.
                    registrations.Add(Component.For(contextType)
                        .UsingFactoryMethod(() => app.Services.GetRequiredService(contextType)).LifestyleSingleton());
                }
            }
            _container.Register(registrations.ToArray());
        }

        private static void MapHubs(WebApplication app)
        {
            foreach (var hubType in HubTypes())
            {
                // Hub names pass through ServiceFactory.StandardizeHubName before they are used as
                // paths.
                app.MapHub(hubType, "/signalr/" + ServiceFactory.StandardizeHubName(hubType.Name));
            }
        }

        private static void InitAllAutoMapper()
        {
            // Collects the profiles that the modules registered.
            var profiles = _container.ResolveAll<IProfileConfiguration>();
            var mapper = new Mapper(new MapperConfiguration(configuration =>
            {
                foreach (var profile in profiles)
                {
                    // Profiles are added by type, so AutoMapper constructs its own instance of
                    // each one; the container's instance only supplies the type.
                    configuration.AddProfile(profile.GetType());
                }

                // The base profile is added after the module profiles.
                configuration.AddProfile<AutoMapperConfiguration>();
            }));

            // Replaces the default mapper from InitDefaultAutoMapper. Components resolved before
            // this point keep the mapper they were given.
            _container.Register(Component.For<IMapper>().Instance(mapper).OverridesExistingRegistration());
        }

        private static void InitDefaultAutoMapper()
        {
            var mapper = new Mapper(new MapperConfiguration(configuration =>
            {
                configuration.AddProfile<AutoMapperConfiguration>();
            }));

            _container.Register(Component.For<IMapper>().Instance(mapper));
        }

        private static void InitLogging()
        {
            var configuration = _container.Resolve<IConfigurationHelper>();
            var logPath = configuration.GetAppSettings(LOG_PATH);
            // Static setting, so every rolling flat-file configuration created afterwards gets it,
            // including the ones built for the spy handler below. 262144000 is 250 × 1024 × 1024.
            LoggingOutputRollingFlatFileConfiguration.SizeLimit = 262144000;
            var loggingConfiguration = StdkLoggingConfiguration.DesktopDefault;
            // A configured folder is used only if its drive root exists; otherwise the default
            // folder stays, without a warning.
            if (!string.IsNullOrEmpty(logPath))
            {
                var path = new DirectoryInfo(logPath);
                if (path.Root.Exists)
                {
                    loggingConfiguration.ChangeLoggingFolder(logPath);
                }
            }
            else
            {
                // An empty setting is filled with the default folder and saved, so the next start
                // reads it back.
                configuration.ChangeAppSettings(LOG_PATH, LoggingOutputFlatFileConfiguration.DefaultLogFolder);
                configuration.Save();
            }
            _loggingManager = new LoggingManager(loggingConfiguration);
            var conf = _loggingManager.DefaultLoggingApplicationHandler.NLogger.Value.Factory.Configuration;
            foreach (var target in conf.AllTargets)
            {
                // Appends a rule that sends NHibernate loggers at Info and above to every existing
                // target.
                var rule = new NLog.Config.LoggingRule("NHibernate.*", NLog.LogLevel.Info, target);
                conf.LoggingRules.Add(rule);
            }

            // Rebuilds the spy outputs, keeping their order. Each flat-file output becomes a
            // rolling one with the same listed properties; every other output is kept as it is.
            var newSpyConfigurations = new List<LoggingOutputConfiguration>();
            foreach (var config in _loggingManager.DefaultLoggingSpyHandler.LoggingOutputConfigurations)
            {
                if (config is LoggingOutputFlatFileConfiguration flatFileConfig)
                {
                    var newFlatFileConfig = new LoggingOutputRollingFlatFileConfiguration
                    {
                        Encoding = flatFileConfig.Encoding,
                        ForceMutexConcurrentWrites = flatFileConfig.ForceMutexConcurrentWrites,
                        KeepFileOpen = flatFileConfig.KeepFileOpen,
                        LogDirectoryPath = flatFileConfig.LogDirectoryPath,
                        LogFileName = flatFileConfig.LogFileName,
                        ConcurrentWriteAttemptDelay = flatFileConfig.ConcurrentWriteAttemptDelay,
                        ConcurrentWriteAttempts = flatFileConfig.ConcurrentWriteAttempts,
                        ConcurrentWrites = flatFileConfig.ConcurrentWrites
                    };
                    newSpyConfigurations.Add(newFlatFileConfig);
                }
                else
                {
                    newSpyConfigurations.Add(config);
                }
            }

            // The old outputs are cleared first, so each output appears only once.
            _loggingManager.DefaultLoggingSpyHandler.ClearOutputConfigurations();
            foreach (var config in newSpyConfigurations)
            {
                _loggingManager.DefaultLoggingSpyHandler.AddOutputConfiguration(config);
            }

            // Makes NLog's global configuration the manager's, so loggers created through
            // LogManager, such as those from NLogLoggerProvider, write to the same targets.
            // ReconfigExistingLoggers updates loggers that already exist.
            NLog.LogManager.Configuration = _loggingManager.DefaultLoggingApplicationHandler.NLogger.Value.Factory.Configuration;
            NLog.LogManager.ReconfigExistingLoggers();

            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
                _loggingManager.DefaultLoggingApplicationHandler.Error(args.ExceptionObject as Exception);
            TaskScheduler.UnobservedTaskException += (sender, args) =>
                _loggingManager.DefaultLoggingApplicationHandler.Error(args.Exception);

            // The manager's own handler instances are registered, so container components and the
            // manager write through the same objects.
            _container.Register(Component.For<ILoggingApplicationHandler>()
                .Instance(_loggingManager.DefaultLoggingApplicationHandler).LifestyleSingleton());
            _container.Register(Component.For<ILoggingSpyHandler>()
                .Instance(_loggingManager.DefaultLoggingSpyHandler).LifestyleSingleton());
            _container.Register(Component.For<ILoggingTraceHandler>()
                .Instance(_loggingManager.DefaultLoggingTraceHandler).LifestyleSingleton());
            _container.Register(Component.For<ILoggingWrapper>().ImplementedBy<LoggingWrapper>()
                .LifestyleSingleton());
            _container.Register(Component.For<ILoggingManager>()
                .Instance(_loggingManager).LifestyleSingleton());
        }
    }
}
