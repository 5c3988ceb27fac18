/*
 * Splits Prism's bootstrapping into three public steps that a caller must invoke in order:
 * CreateContainer, then LoadModules, then Run. CreateContainer creates the logger, the module
 * catalog and the container. LoadModules fills the container and sets up the service locator,
 * region adapters, region behaviors and framework exception types. Run creates the shell, attaches
 * the region manager, initializes the shell and then the modules. Each step uses Logger,
 * ModuleCatalog or Container from an earlier step, so calling them out of order meets null
 * members. _useDefaultConfiguration decides whether ConfigureContainer registers Prism's default
 * services.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using CommonServiceLocator.WindsorAdapter;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.Windsor.Installer;
using MelbeVex.Ui.Shell.Properties;
using Microsoft.Practices.ServiceLocation;
using Prism.Events;
using Prism.Logging;
using Prism.Modularity;
using Prism.Regions;
using Prism.Regions.Behaviors;
using Component = Castle.MicroKernel.Registration.Component;

namespace MelbeVex.Ui.Shell
{
    public abstract class WindsorBootstrapper : Prism.Bootstrapper
    {
        /// <summary>
        /// Set by CreateContainer and by Run but read only in ConfigureContainer, which runs in
        /// LoadModules, so the value passed to CreateContainer is the one that counts.
        /// </summary>
        private bool _useDefaultConfiguration = true;

        /// <summary>
        /// Null until CreateContainer has run.
        /// </summary>
        public IWindsorContainer Container { get; protected set; }

        public void CreateContainer(bool runWithDefaultConfiguration)
        {
            this._useDefaultConfiguration = runWithDefaultConfiguration;

            Logger = CreateLogger();
            if (Logger == null)
            {
                throw new InvalidOperationException(Resources.NullLoggerFacadeException);
            }

            Logger.Log(Resources.LoggerCreatedSuccessfully, Category.Debug, Priority.Low);

            Logger.Log(Resources.CreatingModuleCatalog, Category.Debug, Priority.Low);
            ModuleCatalog = CreateModuleCatalog();
            if (ModuleCatalog == null)
            {
                throw new InvalidOperationException(Resources.NullModuleCatalogException);
            }

            Logger.Log(Resources.ConfiguringModuleCatalog, Category.Debug, Priority.Low);
            // Runs before the container exists, so an override must not use Container here.
            ConfigureModuleCatalog();

            Logger.Log(Resources.CreatingWindsorContainer, Category.Debug, Priority.Low);
            this.Container = CreateContainer();
            if (this.Container == null)
            {
                throw new InvalidOperationException(Resources.NullUnityContainerException);
            }
        }

        public void LoadModules()
        {
            Logger.Log(Resources.ConfiguringUnityContainer, Category.Debug, Priority.Low);
            // Registers everything the later steps resolve, including IServiceLocator,
            // IRegionManager and IModuleManager.
            ConfigureContainer();

            Logger.Log(Resources.ConfiguringServiceLocatorSingleton, Category.Debug, Priority.Low);
            ConfigureServiceLocator();

            Logger.Log(Resources.ConfiguringRegionAdapters, Category.Debug, Priority.Low);
            ConfigureRegionAdapterMappings();

            Logger.Log(Resources.ConfiguringDefaultRegionBehaviors, Category.Debug, Priority.Low);
            ConfigureDefaultRegionBehaviors();

            Logger.Log(Resources.RegisteringFrameworkExceptionTypes, Category.Debug, Priority.Low);
            RegisterFrameworkExceptionTypes();

            Logger.Log(Resources.CreatingShell, Category.Debug, Priority.Low);
        }

        public override void Run(bool runWithDefaultConfiguration)
        {
            this._useDefaultConfiguration = runWithDefaultConfiguration;

            // CreateShell may return null (PrismBootstrapper does so on failure). Then region
            // setup and InitializeShell are skipped, but modules still initialize.
            Shell = CreateShell();
            if (Shell != null)
            {
                Logger.Log(Resources.SettingTheRegionManager, Category.Debug, Priority.Low);
                // Attaches the container's region manager to the shell, so regions declared in the
                // shell register with it. UpdateRegions creates any regions still pending now.
                RegionManager.SetRegionManager(Shell, this.Container.Resolve<IRegionManager>());

                Logger.Log(Resources.UpdatingRegions, Category.Debug, Priority.Low);
                RegionManager.UpdateRegions();

                Logger.Log(Resources.InitializingShell, Category.Debug, Priority.Low);
                InitializeShell();
            }

            Logger.Log(Resources.InitializingModules, Category.Debug, Priority.Low);
            // Modules initialize after the shell exists, so their views can go into the shell's
            // regions.
            InitializeModules();

            Logger.Log(Resources.BootstrapperSequenceCompleted, Category.Debug, Priority.Low);
        }

        /// <summary>
        /// Configures the IoC container. This is the default behavior when Bootstrapper.DefaultConfiguration is true
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Microsoft.Practices.Prism.Modularity.IModuleCatalog.set_ModuleCatalog(Microsoft.Practices.Prism.Modularity.IModuleCatalog)", Justification = "This is called indirectly from the base constructor")]
        protected virtual void ConfigureContainer()
        {
            // The logger and the catalog are registered in both configurations, because Prism
            // services such as the module manager depend on them.
            this.Container.Register(Component.For<ILoggerFacade>().Instance(Logger));
            this.Container.Register(Component.For<IModuleCatalog>().Instance(ModuleCatalog));

            if (this._useDefaultConfiguration)
            {
                // Registering the container itself lets components such as ConfigurationHelper
                // take IWindsorContainer as a constructor argument.
                this.Container.Register(Component.For<IWindsorContainer>().Instance(this.Container));
                // Each default is added only if nothing is registered for that service yet. true
                // makes it a singleton; false gives a new instance per resolve, as for the
                // navigation journal, the navigation service and journal entries.
                this.RegisterTypeIfMissing(typeof(IServiceLocator), typeof(WindsorServiceLocator), true);
                this.RegisterTypeIfMissing(typeof(IModuleInitializer), typeof(ModuleInitializer), true);
                this.RegisterTypeIfMissing(typeof(IModuleManager), typeof(ModuleManager), true);
                this.RegisterTypeIfMissing(typeof(RegionAdapterMappings), typeof(RegionAdapterMappings), true);
                this.RegisterTypeIfMissing(typeof(IRegionManager), typeof(RegionManager), true);
                this.RegisterTypeIfMissing(typeof(IEventAggregator), typeof(EventAggregator), true);
                this.RegisterTypeIfMissing(typeof(IRegionViewRegistry), typeof(RegionViewRegistry), true);
                this.RegisterTypeIfMissing(typeof(IRegionBehaviorFactory), typeof(RegionBehaviorFactory), true);
                this.RegisterTypeIfMissing(typeof(IRegionNavigationJournalEntry), typeof(RegionNavigationJournalEntry), false);
                this.RegisterTypeIfMissing(typeof(IRegionNavigationJournal), typeof(RegionNavigationJournal), false);
                this.RegisterTypeIfMissing(typeof(IRegionNavigationService), typeof(RegionNavigationService), false);
                this.RegisterTypeIfMissing(typeof(IRegionNavigationContentLoader), typeof(RegionNavigationContentLoader), true);
                this.RegisterTypeIfMissing(typeof(DelayedRegionCreationBehavior), typeof(DelayedRegionCreationBehavior), false);

                // Every region adapter and behavior class in Prism's own assembly becomes
                // resolvable, with a new instance per resolve.
                this.Container.Register(Classes.FromAssemblyContaining<IRegionAdapter>().BasedOn<IRegionAdapter>().LifestyleTransient());
                this.Container.Register(Classes.FromAssemblyContaining<IRegionBehavior>().BasedOn<IRegionBehavior>().LifestyleTransient());
            }
        }

        /// <summary>
        /// Configures the <see cref="IServiceLocator"/> used by Prism.  This is the default behavior when Bootstrapper.DefaultConfiguration is true
        /// </summary>
        /// <remarks>Uses the <see cref="WindsorServiceLocator"/>, that just wraps the Container itself</remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is called indirectly from the base constructor")]
        protected override void ConfigureServiceLocator()
        {
            // The lambda runs on each ServiceLocator.Current access. With the default
            // configuration IServiceLocator is a singleton, so every access gets the same wrapper.
            ServiceLocator.SetLocatorProvider(() => Container.Resolve<IServiceLocator>());
        }

        /// <summary>
        /// Override to supply a preconfigured container.
        /// </summary>
        protected virtual IWindsorContainer CreateContainer() => new WindsorContainer();

        protected override void InitializeModules()
        {
            IModuleManager manager;

            try
            {
                // Windsor names the missing dependency in its message. If IModuleCatalog is
                // missing, this becomes Prism's null-catalog error; any other missing component is
                // rethrown unchanged.
                manager = Container.Resolve<IModuleManager>();
            }
            catch (ComponentNotFoundException ex)
            {
                if (ex.Message.Contains(nameof(IModuleCatalog)))
                {
                    throw new InvalidOperationException(Resources.NullModuleCatalogException);
                }

                throw;
            }

            manager.Run();
        }
        
        protected override void RegisterFrameworkExceptionTypes()
        {
            base.RegisterFrameworkExceptionTypes();

            // Prism looks past framework exception types to find the root exception, so Windsor's
            // wrapper exceptions no longer hide the real cause.
            ExceptionExtensions.RegisterFrameworkExceptionType(typeof(Castle.Windsor.Configuration.Interpreters.ConfigurationProcessingException));
            ExceptionExtensions.RegisterFrameworkExceptionType(typeof(Castle.MicroKernel.ComponentNotFoundException));
        }

        protected void RegisterTypeIfMissing(Type fromType, Type toType, bool registerAsSingleton)
        {
            if (fromType == null)
            {
                throw new ArgumentNullException(nameof(fromType));
            }
            if (toType == null)
            {
                throw new ArgumentNullException(nameof(toType));
            }

            // Checks by service type, so a registration made earlier, e.g. in an overridden
            // CreateContainer, wins and is only logged.
            if (Container.Kernel.HasComponent(fromType))
            {
                Logger.Log(string.Format(CultureInfo.CurrentCulture, Resources.TypeMappingAlreadyRegistered, fromType.Name), Category.Debug, Priority.Low);
            }
            else
            {
                // true registers a singleton, false a transient.
                if (registerAsSingleton)
                {
                    Container.Register(Component.For(fromType).ImplementedBy(toType).LifeStyle.Singleton);
                }
                else
                {
                    Container.Register(Component.For(fromType).ImplementedBy(toType).LifeStyle.Transient);
                }
            }
        }
    }
}
