/*
 * Sets up the OWIN application at startup. It builds a Castle Windsor container, registers
 * configuration, logging and the database updater, runs every feature assembly's installers, and
 * then makes SignalR and Web API resolve from that container. The steps in Configuration depend on
 * their order: a default IMapper exists before the installers run, and logging is registered
 * before anything resolves ILoggingWrapper. The full mapper is built only after all installers
 * have added their profiles. The container and logging manager are kept in fields so the
 * app-disposing callback can shut down what they hold. If installation fails with a database
 * error, a terminal handler answers requests with a plain-text message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using MelbeVex.CompetitionManagement;
using MelbeVex.Database;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Log;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.People;
using MelbeVex.Print;
using MelbeVex.RazorEngine;
using MelbeVex.RunSegment;
using MelbeVex.Validator.Basic;
using MelbeVex.Osis;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.Owin;
using Owin;
using Swashbuckle.Application;
using DradeZa.Calvilia.Base.Logging.Manager;
using DradeZa.Calvilia.Base.Logging.Model;
using MelbeVex.Database.Helper;
using AutoMapper;
using AutoMapper.Configuration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor.Installer;
using CommonServiceLocator.WindsorAdapter;
using MelbeVex.Csv;
using MelbeVex.Settings;
using MelbeVex.TextOutput;
using MelbeVex.Hovtp;
using MelbeVex.Odf;
using MelbeVex.Welvitor;
using MelbeVex.Website;
using MelbeVex.Television;
using MelbeVex.Led;
using MelbeVex.Infrastructure.Common.MainBackup;
using MelbeVex.ScoringInterface;
using MelbeVex.Calculation.Calculator;
using MelbeVex.ExpertLegacy;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.IsuCalcFsLegacy;
using MelbeVex.FederationScoreBoard;
using MelbeVex.HubDispatcher;
using MelbeVex.ScoreBoard;
using MelbeVex.TimingScoringFeed;
using Newtonsoft.Json;
using DradeZa.Calvilia.Base.Logging.Interface;
using IDependencyResolver = Microsoft.AspNet.SignalR.IDependencyResolver;

namespace MelbeVex.Iis.AutoStart
{
    public class Startup
    {
        /// <summary>
        /// App-settings key for the log folder; it is read in InitLogging and written back with the
        /// default folder when empty.
        /// </summary>
        private const string LOG_PATH = "LogPath";
        /// <summary>
        /// Created at the start of Configuration and read by every Init method and the disposing
        /// callback, so none of them may run before it is set.
        /// </summary>
        private IWindsorContainer _container;
        /// <summary>
        /// Null until InitLogging runs; kept so the app-disposing callback can dispose it.
        /// </summary>
        private LoggingManager _loggingManager;
        public void Configuration(IAppBuilder app)
        {
            // The kernel is built by hand so that InlineDependencyPassingDependencyResolver serves
            // as its dependency resolver.
            var kernel = new Castle.MicroKernel.DefaultKernel(new InlineDependencyPassingDependencyResolver(),new Castle.Windsor.Proxy.DefaultProxyFactory());
            _container = new WindsorContainer(kernel, new Castle.Windsor.Installer.DefaultComponentInstaller());
            // Registers the container itself so components can take IWindsorContainer as a
            // dependency.
            _container.Register(Component.For<IWindsorContainer>().Instance(_container).LifestyleSingleton());
            // DeferredTryStart tries to start each startable component when it is registered and
            // postpones it while its dependencies are still missing.
            _container.AddFacility<StartableFacility>(facility => { facility.DeferredTryStart(); });
            _container.AddFacility<TypedFactoryFacility>();
            // Registered now so components resolved while the installers run already have a mapper
            // that holds the shared profile; InitAllAutoMapper replaces it at the end.
            InitDefaultAutoMapper();
            _container.Register(Component.For<IConfigurationHelper, Settings.Configuration.ConfigurationHelper>().LifestyleSingleton());
            _container.Register(Component.For<IOutputNames, OutputNames>().LifestyleTransient());
            // Needs the configuration helper registered just above, and must come before the
            // installers so later registrations can depend on the logging services it adds.
            InitLogging();
            // Start() marks the updater as startable, so the facility creates and starts it once
            // its dependencies can be resolved.
            _container.Register(Component.For<IDatabaseUpdater, DatabaseUpdater>().LifestyleSingleton().Start());
            // When the database fails here, no exception escapes; a fallback response is
            // registered instead.
            InitModules(app);
            // Must come before the HubConfiguration below, whose Resolver reads
            // GlobalHost.DependencyResolver at that moment.
            InitSignalRResolver();
            var config = new HubConfiguration
            {
                Resolver = GlobalHost.DependencyResolver
            };
            // Null lifts SignalR's limit on the size of incoming WebSocket messages.
            GlobalHost.Configuration.MaxIncomingWebSocketMessageSize = null;
            config.EnableDetailedErrors = true;
            // The modules are resolved from the container, so the installers must already have
            // registered them.
            InitMainBackupHandler();
            // Runs after all installers so every profile they registered goes into the final
            // mapper.
            InitAllAutoMapper();
            app.MapSignalR(config);
            var properties = new Microsoft.Owin.BuilderProperties.AppProperties(app.Properties);
            // On shutdown this logs, disposes the feed bus, and disposes the logging manager only
            // if it exists and is not already disposed.
            properties.OnAppDisposing.Register(() =>
            {
                _container.Resolve<ILoggingWrapper>().Info("App disposing");
                _container.Resolve<TimingScoringFeed.Bus.IBusWrapper>().Dispose();
                if (_loggingManager != null && !_loggingManager.IsDisposed)
                {
                    _loggingManager.Dispose();
                }
            });
            // Web API controllers come from the container because the controller activator is
            // replaced below.
            var windsorResolver = new WebApiWindsorResolver(_container);
            var httpConfiguration = new HttpConfiguration();
            httpConfiguration
                .EnableSwagger(
                    c =>
                    {

                        c.SingleApiVersion("v1", "API");

                        // When two actions describe the same route and method, Swagger keeps the
                        // first description instead of failing.
                        c.ResolveConflictingActions(
                            apiDescriptions => apiDescriptions.First());
                    })
                .EnableSwaggerUi(
                    c =>
                    {
                    });

            httpConfiguration.Services.Replace(typeof(IHttpControllerActivator), windsorResolver);
            // Only attribute routes are mapped; no convention route is registered here.
            httpConfiguration.MapHttpAttributeRoutes();
            app.UseWebApi(httpConfiguration);
        }

        /// <summary>
        /// Builds the final mapper from every IProfileConfiguration the installers registered, plus
        /// the shared AutoMapperConfiguration, and swaps it in for the default IMapper.
        /// </summary>
        private void InitAllAutoMapper()
        {
            // Only the types of these instances are used, because AddProfile(Type) makes
            // AutoMapper create each profile itself.
            var profiles = _container.ResolveAll<IProfileConfiguration>();
            var mapper = new Mapper(new MapperConfiguration(configuration =>
            {
                foreach (var profile in profiles)
                {
                    configuration.AddProfile(profile.GetType());
                }

                configuration.AddProfile<AutoMapperConfiguration>();
            }));

            // An IMapper is already registered by InitDefaultAutoMapper, and this option replaces
            // that registration.
            _container.Register(Component.For<IMapper>().Instance(mapper).OverridesExistingRegistration());
        }

        private void InitDefaultAutoMapper()
        {
            var mapper = new Mapper(new MapperConfiguration(configuration =>
            {
                configuration.AddProfile<AutoMapperConfiguration>();
            }));

            _container.Register(Component.For<IMapper>().Instance(mapper));
        }
        
        /// <summary>
        /// Builds the logging manager for the configured folder and sends NHibernate output and
        /// unhandled errors into it. It also registers the manager's handlers in the container and
        /// adds hub error logging.
        /// </summary>
        private void InitLogging()
        {
            var configuration = _container.Resolve<IConfigurationHelper>();
            var logPath = configuration.GetAppSettings(LOG_PATH);
            // Size limit for rolling log files: 262144000 bytes = 250 × 1024 × 1024, or 250 MiB.
            LoggingOutputRollingFlatFileConfiguration.SizeLimit = 262144000;
            var loggingConfiguration = StdkLoggingConfiguration.DesktopDefault;
            if (!string.IsNullOrEmpty(logPath))
            {
                var path = new System.IO.DirectoryInfo(logPath);
                // Only the drive root is checked, so a missing folder on an existing drive is
                // still used; on a missing drive the default folder stays in effect.
                if (path.Root.Exists)
                {
                    loggingConfiguration.ChangeLoggingFolder(logPath);
                }

            }
            else
            {
                // An empty or missing setting is replaced by the default folder and saved, so the
                // next start reads a concrete path.
                configuration.ChangeAppSettings(LOG_PATH, LoggingOutputFlatFileConfiguration.DefaultLogFolder);
                configuration.Save();
            }
            _loggingManager = new LoggingManager(loggingConfiguration);
            // Adds an Info-level rule for NHibernate.* loggers to each existing target, so
            // NHibernate messages at Info and above reach the same outputs as the application's
            // logs.
            var conf = _loggingManager.DefaultLoggingApplicationHandler.NLogger.Value.Factory.Configuration;
            foreach (var target in conf.AllTargets)
            {
                var rule =
                    new NLog.Config.LoggingRule(
                        "NHibernate.*", NLog.LogLevel.Info, target);
                conf.LoggingRules.Add(rule);
            }

            // Each spy output that is a flat file is rebuilt as a rolling flat file with the same
            // settings; other output kinds are kept unchanged.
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

            // The outputs are swapped only after the loop, so the collection being enumerated is
            // not changed during enumeration.
            _loggingManager.DefaultLoggingSpyHandler.ClearOutputConfigurations();
            foreach (var config in newSpyConfigurations)
            {
                _loggingManager.DefaultLoggingSpyHandler.AddOutputConfiguration(config);
            }

            // Makes the application handler's NLog configuration, which now includes the
            // NHibernate rules, the process-wide one, and refreshes loggers already created so
            // they use it.
            NLog.LogManager.Configuration = _loggingManager.DefaultLoggingApplicationHandler.NLogger.Value.Factory.Configuration;
            NLog.LogManager.ReconfigExistingLoggers();

            // If the exception object is not an Exception, the as-cast passes null to Error.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
                _loggingManager.DefaultLoggingApplicationHandler.Error(args.ExceptionObject as Exception);
            TaskScheduler.UnobservedTaskException += (sender, args) =>
                _loggingManager.DefaultLoggingApplicationHandler.Error(args.Exception);

            // Handlers are registered as instances so every consumer shares the manager's objects;
            // ILoggingWrapper is the only one the container constructs.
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

            // This is the first module added to the hub pipeline, ahead of those from
            // InitMainBackupHandler; it logs hub errors through the container's ILoggingWrapper.
            GlobalHost.HubPipeline.AddModule(new ErrorHandlingPipelineModule
            {
                Logger = _container.Resolve<ILoggingWrapper>()
            });
        }

        /// <summary>
        /// Adds the authentication, main/backup and scoring-log modules that WindsorInstaller
        /// registers to the hub pipeline, in that order.
        /// </summary>
        private void InitMainBackupHandler()
        {
            GlobalHost.HubPipeline.AddModule(_container.Resolve<IHubPipelineModule>());
            GlobalHost.HubPipeline.AddModule(_container.Resolve<IMainBackupPipeLineModule>() as IHubPipelineModule);
            GlobalHost.HubPipeline.AddModule(_container.Resolve<ILogScoringPipeLineModule>() as IHubPipelineModule);
        }

        /// <summary>
        /// Windsor finds and runs the IWindsorInstaller types in each listed assembly, including
        /// WindsorInstaller in this one through FromAssembly.This().
        /// </summary>
        private void InitModules(IAppBuilder app)
        {
            try
            {
                _container.Install(FromAssembly.This(), FromAssembly.Containing<FileTemplateManager>(),
                    FromAssembly.Containing<SettingsHub>(), FromAssembly.Containing<CompetitionHub>(),
                    FromAssembly.Containing<PeopleHub>(), FromAssembly.Containing<RunSegmentHub>(),
                    FromAssembly.Containing<ExecutedProgramCalc>(),
                    FromAssembly.Containing<GeneralValidationProgram>(),
                    FromAssembly.Containing<PrintHub>(), FromAssembly.Containing<HovtpHub>(),
                    FromAssembly.Containing<OdfHub>(), FromAssembly.Containing<OlympicBroadcastServiceHub>(), FromAssembly.Containing<DatabaseHub>(),
                    FromAssembly.Containing<ExpertTcpClient>(), FromAssembly.Containing<IsuCalcFsLegacyHub>(),
                    FromAssembly.Containing<WebsiteHub>(),FromAssembly.Containing<TelevisionHub>(),
                    FromAssembly.Containing<LedHub>(),FromAssembly.Containing<CsvHub>(),
                    FromAssembly.Containing<TextOutputHub>(),FromAssembly.Containing<OsisHub>());

                _container.Install(FromAssembly.Containing<ScoringInterfaceHub>());

                // Permissions decide the rest: the user mode picks which scoreboard control module
                // is installed, and the timing feed is installed only if that feature is
                // purchased.
                var permission = _container.Resolve<IPermissionManagement>();
                if (permission.GetUserMode() == UserMode.Federation)
                {
                    _container.Install(FromAssembly.Containing<FederationScoreBoardControlHub>());
                }
                else
                {
                    _container.Install(FromAssembly.Containing<OlympicScoreBoardControlHub>());
                
                }

                _container.Install(FromAssembly.Containing<ScoreBoardDispatcherHub>());
                if (permission.IsFeaturePurchased(PermissionForFeature.TimingScoringFeed))
                {
                    _container.Install(FromAssembly.Containing<TimingScoringFeedHub>());
                }
                // Released once the checks are done, because it was resolved only for them.
                _container.Release(permission);
            }
            catch (DbUpdateException ex)
            {
                // The failure does not stop startup; a terminal handler answers requests with the
                // update error as plain text.
                app.Run(context =>
                {
                    context.Response.ContentType = "text/plain";
                    return context.Response.WriteAsync(
                        "Could not Update Database: " + Environment.NewLine + " " + ex.Message);
                });
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                // Connection errors also print the name of the MyDB connection string, or nothing
                // if it is absent.
                app.Run(context =>
                {
                    context.Response.ContentType = "text/plain";
                    return context.Response.WriteAsync(
                        "Database connection string is not correct: " + ex.Message + " " + Environment.NewLine +
                        $"{System.Configuration.ConfigurationManager.ConnectionStrings["MyDB"]?.Name }");
                });
            }


        }

        private void InitSignalRResolver()
        {
            // Replaces SignalR's process-wide resolver with one built on the container.
            GlobalHost.DependencyResolver = new MelbeVex.Infrastructure.Common.Connections.SignalRDependencyResolver(_container);
        }


    }
}
