/*
 * Configures the concrete application. It fills the Windsor container from the installers in the
 * shell and in each feature module's assembly, and lists the same modules in Prism's module
 * catalog. It also creates the shell window, sets up AutoMapper from all registered profiles and
 * adds a TreeViewItem region adapter. WindsorBootstrapper decides when each override runs:
 * ConfigureModuleCatalog during CreateContainer, ConfigureContainer and
 * ConfigureRegionAdapterMappings during LoadModules, and CreateShell and InitializeShell during
 * Run. A module listed in only one of the two lists gets either no installers or no module entry.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using AutoMapper;
using AutoMapper.Configuration;
using CommonServiceLocator.WindsorAdapter;
using Castle.Core;
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Castle.Windsor.Installer;
using MelbeVex.Ui.Competition;
using MelbeVex.Ui.Csv;
using MelbeVex.Ui.Draw;
using MelbeVex.Ui.Expert;
using MelbeVex.Ui.Hovtp;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Config;
using MelbeVex.Ui.Infrastructure.Converters;
using MelbeVex.Ui.Infrastructure.Logging;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Led;
using MelbeVex.Ui.Welvitor;
using MelbeVex.Ui.Odf;
using MelbeVex.Ui.People;
using MelbeVex.Ui.Print;
using MelbeVex.Ui.RunSegment;
using MelbeVex.Ui.Scoreboard;
using MelbeVex.Ui.Settings;
using MelbeVex.Ui.Shell.Helper;
using MelbeVex.Ui.Shell.Properties;
using MelbeVex.Ui.Shell.Views;
using MelbeVex.Ui.SkatingArchive;
using MelbeVex.Ui.Television;
using MelbeVex.Ui.TextOutput;
using MelbeVex.Ui.TimingScoringFeed;
using MelbeVex.Ui.Osis;
using MelbeVex.Ui.RestApi;
using MelbeVex.Ui.Website;
using Microsoft.Practices.ServiceLocation;
using Prism.Modularity;
using Prism.Regions;
using Prism.Mvvm;
using DradeZa.Flags;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.MicrosoftLogging;

namespace MelbeVex.Ui.Shell
{
    public class PrismBootstrapper : WindsorBootstrapper
    {
        protected override void ConfigureContainer()
        {
            // The base registers the logger, the catalog, the container itself and Prism's default
            // services first.
            base.ConfigureContainer();

            // Lets constructors take arrays or collections of all components of a service. With
            // false, a dependency on a collection that has no components is unresolvable rather
            // than empty.
            Container.Kernel.Resolver.AddSubResolver(new CollectionResolver(Container.Kernel, false));

            // Must come before Install, because WindsorInstaller registers a typed factory with
            // AsFactory.
            Container.AddFacility<TypedFactoryFacility>();

            // Startable components are not started as soon as they are registered; they are tried
            // once installation ends.
            Container.AddFacility<StartableFacility>(facility => facility.DeferredTryStart());

            // Runs every IWindsorInstaller in these assemblies. This assembly's WindsorInstaller
            // opens the backend hub connections as part of it.
            Container.Install(
                FromAssembly.This(),
                FromAssembly.Containing<CompetitionModule>(),
                FromAssembly.Containing<PeopleModule>(),
                FromAssembly.Containing<RunSegmentModule>(),
                FromAssembly.Containing<SettingsModule>(),
                FromAssembly.Containing<OdfModule>(),
                FromAssembly.Containing<PrintModule>(),
                FromAssembly.Containing<WelvitorModule>(),
                FromAssembly.Containing<ScoreboardModule>(),
                FromAssembly.Containing<OsisModule>(),
                FromAssembly.Containing<HovtpModule>(),
                FromAssembly.Containing<DrawModule>(),
                FromAssembly.Containing<TelevisionModule>(),
                FromAssembly.Containing<ExpertModule>(),
                FromAssembly.Containing<WebsiteModule>(),
                FromAssembly.Containing<LedModule>(),
                FromAssembly.Containing<CsvModule>(),
                FromAssembly.Containing<TextOutputModule>(),
                FromAssembly.Containing<TimingScoringFeedModule>(),
                FromAssembly.Containing<RestApiModule>(),
                FromAssembly.Containing<SkatingArchiveModule>());

            // Prism's view model locator then builds view models through Windsor, so their
            // constructor dependencies are injected.
            ViewModelLocationProvider.SetDefaultViewModelFactory(t => Container.Resolve(t));

        }

        protected override void ConfigureModuleCatalog()
        {
            base.ConfigureModuleCatalog();

            // Every module is added with autoInitialize true, so each one is initialized when
            // InitializeModules runs the module manager.
            CreateModule<CompetitionModule>(autoInitialize: true);
            CreateModule<PeopleModule>(autoInitialize: true);
            CreateModule<RunSegmentModule>(autoInitialize: true);
            CreateModule<SettingsModule>(autoInitialize: true);
            CreateModule<PrintModule>(autoInitialize: true);
            CreateModule<OdfModule>(autoInitialize: true);
            CreateModule<WelvitorModule>(autoInitialize: true);
            CreateModule<ScoreboardModule>(autoInitialize: true);
            CreateModule<OsisModule>(autoInitialize: true);
            CreateModule<HovtpModule>(autoInitialize: true);
            CreateModule<DrawModule>(autoInitialize: true);
            CreateModule<TelevisionModule>(autoInitialize: true);
            CreateModule<ExpertModule>(autoInitialize: true);
            CreateModule<WebsiteModule>(autoInitialize: true);
            CreateModule<LedModule>(autoInitialize: true);
            CreateModule<CsvModule>(autoInitialize: true);
            CreateModule<TextOutputModule>(autoInitialize: true);
            CreateModule<TimingScoringFeedModule>(autoInitialize: true);
            CreateModule<RestApiModule>(autoInitialize: true);
            CreateModule<SkatingArchiveModule>(autoInitialize: true);
        }

        protected override DependencyObject CreateShell()
        {
            try
            {
                // Windsor wraps the cause of a failed resolve in nested InnerExceptions.
                return ServiceLocator.Current.GetInstance<Views.Shell>();
            }
            catch (Exception e)
            {
                // For a chain A -> B -> C the message becomes "Error getting Shell: A\n\nB\n\nC".
                var exc = e.InnerException;

                string msg = "Error getting Shell: "+e.Message;

                while (exc != null)
                {
                    msg += "\n\n";
                    msg += exc.Message;

                    exc = exc.InnerException;
                }

                Console.WriteLine(msg);
            } 

            // The error only goes to the console. With a null shell, Run skips the region manager
            // and InitializeShell but still initializes the modules.
            return null;
        }

        protected override void InitializeShell()
        {
            // Stored in the application resources under this key before the base step runs, so
            // lookups by that resource key find the provider.
            Application.Current.Resources["DateEditMaskProvider"] = Container.Resolve<IDateEditMaskProvider>();
            base.InitializeShell();

            // The modules' navigation items, through which every screen is opened.
            Container.Resolve<IRegionManager>().RegisterViewWithRegion(RegionNames.Navigation, typeof(NavigationView));

            //AutoMapper base init
            var profiles = Container.ResolveAll<IProfileConfiguration>();
            // Only the types of the resolved profiles are passed on, so AutoMapper creates its own
            // instances of them.
            Mapper.Initialize(e =>
            {
                foreach (var t in profiles)
                {
                    e.AddProfile(t.GetType());
                }
            });

            // The window is shown only if a main window has been set.
            if (Application.Current.MainWindow != null)
            {
                Application.Current.MainWindow.Show();
            }
        }

        /// <summary>
        /// The module name is the class name, and Prism loads the module by its assembly-qualified
        /// type name. Without autoInitialize the module is OnDemand and loads only when asked for;
        /// otherwise it keeps Prism's default mode.
        /// </summary>
        private void CreateModule<T>(bool autoInitialize = false)
        {
            var type = typeof(T);
            var info = new ModuleInfo()
            {
                ModuleName = type.Name,
                ModuleType = type.AssemblyQualifiedName,
            };
            if (!autoInitialize)
            {
                info.InitializationMode = InitializationMode.OnDemand;
            }

            ModuleCatalog.AddModule(info);
        }


        protected override RegionAdapterMappings ConfigureRegionAdapterMappings()
        {
            RegionAdapterMappings mappings = base.ConfigureRegionAdapterMappings();

            // Regions hosted in a TreeViewItem use the adapter resolved from the container.
            mappings.RegisterMapping(typeof(TreeViewItem), Container.Resolve<TreeViewItemRegionAdapter>());

            return mappings;
        }

    }
}
