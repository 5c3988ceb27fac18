/*
 * Registers the shell's own services and all classes of two assemblies in Windsor, then sets up
 * logging and the local flag folder, and finally opens the backend hub connections. The order of
 * the last three calls matters: InitLogging registers the ILoggerProvider that
 * RegisterAndStartHubConnections resolves for its ServiceFactory. IConfigurationWrapper must
 * already be in the container, because InitLogging and ConfigurationHelper both resolve it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using CommonServiceLocator.WindsorAdapter;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.Windsor.Installer;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Config;
using MelbeVex.Ui.Infrastructure.Converters;
using MelbeVex.Ui.Infrastructure.Logging;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Shell.Helper;
using MelbeVex.Ui.Shell.Views;
using Microsoft.Extensions.Logging;
using DradeZa.Flags;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.Manager;
using DradeZa.Calvilia.Base.Logging.Model;
using DradeZa.Calvilia.Base.Logging.MicrosoftLogging;

namespace MelbeVex.Ui.Shell.Installers
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
        {            
            // No lifestyle is given, so Windsor's default singleton applies.
            container.Register(Component.For<IConfigurationHelper, ConfigurationHelper>());
            // AsFactory needs the TypedFactoryFacility, which PrismBootstrapper adds before
            // running installers.
            container.Register(Component.For<ITopMenuNavigationViewModelFactory>().AsFactory());
            container.Register(Component.For<IPermissionProvider, PermissionProvider>().LifestyleSingleton());
            container.Register(Component.For<IDateEditMaskProvider>().ImplementedBy<DateEditMaskProvider>().LifestyleSingleton());
            container.Register(Component.For<INavigationProvider, NavigationProvider>().LifestyleSingleton());
            container.Register(Component.For<INationProvider, NationProvider>().LifestyleSingleton());
            container.Register(Component.For<IFlagsProvider, FlagsProviderWrapper>().LifestyleSingleton());
            container.Register(Component.For<IClubProvider, ClubProvider>().LifestyleSingleton());
            container.Register(Component.For<IPrismMessageBox, PrismMessageBox>().LifestyleSingleton());

            container.Register(Component.For<Views.Shell>().ImplementedBy<Views.Shell>());
            container.Register(Component.For<TreeViewItemRegionAdapter>().ImplementedBy<TreeViewItemRegionAdapter>());
            // Every class in the assembly containing AutoCanExecuteCommand is registered as
            // transient, under all its interfaces and under its own type.
            container.Register(Classes.FromAssemblyContaining<AutoCanExecuteCommand>().Pick()
                .ConfigureIf(registration => registration.GetType() != typeof(AutoCanExecuteCommand),
                    registration => registration.Named(registration.Implementation.Name))
                .WithServiceAllInterfaces().WithServiceSelf().LifestyleTransient());

            container.Register(Component.For<MelbeVexSplashScreen>().ImplementedBy<MelbeVexSplashScreen>());
            // All classes of this assembly are added as transient. Components registered
            // explicitly above were registered first, so they stay Windsor's default for their
            // services.
            container.Register(Classes.FromThisAssembly().Pick().WithServiceAllInterfaces().WithServiceSelf().LifestyleTransient());

            InitLogging(container);
            InitFlagProvider(container);

            container.Resolve<IConfigurationHelper>().RegisterAndStartHubConnections();
        }

       
        private static void InitFlagProvider(IWindsorContainer container)
        {
            var flagsProvider = container.Resolve<IFlagsProvider>();
            // GetEntryAssembly can return null. GetDirectoryName then yields null, and the folder
            // becomes just "\Flags".
            string codeBaseFolder   = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);
            string flagFolder = $"{codeBaseFolder}\\Flags";
            // IFlagsProvider is a singleton, so the folder set on this instance holds for every
            // later resolve.
            flagsProvider.LocalFlagFolder = flagFolder;
        }

        private static void InitLogging(IWindsorContainer container)
        {
            string logDir = Path.Combine(container.Resolve<IConfigurationWrapper>().GetLocalCompanyFolder(), "Log");
            var loggingConfiguration = StdkLoggingConfiguration.DesktopDefault;
            // The configured folder is used only if the root of its drive exists; e.g.
            // "D:\Company\Log" is used only when D:\ exists. Otherwise the DesktopDefault folder
            // stays.
            if (!string.IsNullOrEmpty(logDir) && new DirectoryInfo(logDir).Root.Exists)
            {
                loggingConfiguration.ChangeLoggingFolder(logDir);
            }

            var manager = new LoggingManager(loggingConfiguration);

            // Points the global NLog configuration at the manager's configuration, and
            // reconfigures loggers created earlier so that they also follow it.
            NLog.LogManager.Configuration = manager.DefaultLoggingApplicationHandler.NLogger.Value.Factory.Configuration;
            NLog.LogManager.ReconfigExistingLoggers();

            // Unhandled exceptions in the AppDomain are logged through the application handler.
            // ExceptionObject is not always an Exception, so the "as" cast can pass null.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                manager.DefaultLoggingApplicationHandler.Error(args.ExceptionObject as Exception);
            };

            // The handlers are registered as the manager's own instances, so resolved handlers
            // share the manager's configuration.
            container.Register(Component.For<ILoggingApplicationHandler>().Instance(manager.DefaultLoggingApplicationHandler));
            container.Register(Component.For<ILoggingSpyHandler>().Instance(manager.DefaultLoggingSpyHandler));
            container.Register(Component.For<ILoggingTraceHandler>().Instance(manager.DefaultLoggingTraceHandler));
            // LoggingWrapper is already registered transient under its own name by the assembly scan
            // above, so the singleton takes another name and is made the default.
            container.Register(Component.For<ILoggingWrapper>().ImplementedBy<LoggingWrapper>().Named(typeof(ILoggingWrapper).FullName).IsDefault().LifestyleSingleton());
            container.Register(Component.For<ILoggingManager>().Instance(manager).LifestyleSingleton());
            // This is the provider that ConfigurationHelper resolves when it builds the
            // ServiceFactory.
            container.Register(Component.For<ILoggerProvider, StdkLoggerProvider>().LifestyleSingleton());
        }
    }
}
