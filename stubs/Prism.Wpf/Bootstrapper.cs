// Stand-in for Prism's Prism.Bootstrapper: the ordered start steps a container bootstrapper overrides.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Practices.ServiceLocation;
using Prism.Logging;
using Prism.Modularity;
using Prism.Regions;
using Prism.Regions.Behaviors;

namespace Prism
{
    public abstract class Bootstrapper
    {
        protected ILoggerFacade Logger { get; set; }

        protected IModuleCatalog ModuleCatalog { get; set; }

        protected DependencyObject Shell { get; set; }

        protected virtual ILoggerFacade CreateLogger() => new TextLogger();

        public void Run() => Run(true);

        public abstract void Run(bool runWithDefaultConfiguration);

        protected virtual IModuleCatalog CreateModuleCatalog() => new ModuleCatalog();

        protected virtual void ConfigureModuleCatalog()
        {
        }

        protected virtual void RegisterFrameworkExceptionTypes()
        {
            ExceptionExtensions.RegisterFrameworkExceptionType(typeof(ActivationException));
        }

        protected virtual void InitializeModules()
        {
            ServiceLocator.Current.GetInstance<IModuleManager>().Run();
        }

        protected virtual RegionAdapterMappings ConfigureRegionAdapterMappings()
        {
            var mappings = ServiceLocator.Current.GetInstance<RegionAdapterMappings>();
            if (mappings != null)
            {
                mappings.RegisterMapping(typeof(Selector), ServiceLocator.Current.GetInstance<SelectorRegionAdapter>());
                mappings.RegisterMapping(typeof(ItemsControl), ServiceLocator.Current.GetInstance<ItemsControlRegionAdapter>());
                mappings.RegisterMapping(typeof(ContentControl), ServiceLocator.Current.GetInstance<ContentControlRegionAdapter>());
            }
            return mappings;
        }

        /// <summary>
        /// Only four default behaviors are added here. Prism's bootstrapper also adds
        /// BindRegionContextToDependencyObjectBehavior, RegionManagerRegistrationBehavior and
        /// ClearChildViewsRegionBehavior, so regions built under this stub lack them.
        /// </summary>
        protected virtual IRegionBehaviorFactory ConfigureDefaultRegionBehaviors()
        {
            var factory = ServiceLocator.Current.GetInstance<IRegionBehaviorFactory>();
            if (factory != null)
            {
                factory.AddIfMissing(AutoPopulateRegionBehavior.BehaviorKey, typeof(AutoPopulateRegionBehavior));
                factory.AddIfMissing(RegionActiveAwareBehavior.BehaviorKey, typeof(RegionActiveAwareBehavior));
                factory.AddIfMissing(SyncRegionContextWithHostBehavior.BehaviorKey, typeof(SyncRegionContextWithHostBehavior));
                factory.AddIfMissing(RegionMemberLifetimeBehavior.BehaviorKey, typeof(RegionMemberLifetimeBehavior));
            }
            return factory;
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        protected abstract void ConfigureServiceLocator();
    }
}

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);
    }
}
