// Stand-in for Prism's Prism.Modularity (IModule, ModuleInfo, ModuleCatalog, ModuleManager, ModuleInitializer, attributes).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using Prism.Logging;

namespace Prism.Modularity
{
    public static class ExceptionExtensions
    {
        private static readonly List<Type> frameworkExceptionTypes = new List<Type>();

        public static void RegisterFrameworkExceptionType(Type frameworkExceptionType)
        {
            if (!frameworkExceptionTypes.Contains(frameworkExceptionType))
                frameworkExceptionTypes.Add(frameworkExceptionType);
        }

        public static Exception GetRootException(this Exception exception)
        {
            var root = exception;
            while (root?.InnerException != null && frameworkExceptionTypes.Contains(root.GetType()))
                root = root.InnerException;
            return root;
        }
    }

    public interface IModule
    {
        void Initialize();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }

        public bool OnDemand { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string moduleName)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; }
    }

    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand
    }

    public enum ModuleState
    {
        NotStarted,
        ReadyForInitialization,
        Initializing,
        Initialized
    }

    public class ModuleInfo
    {
        public string ModuleName { get; set; }

        public string ModuleType { get; set; }

        public Collection<string> DependsOn { get; set; } = new Collection<string>();

        public InitializationMode InitializationMode { get; set; }

        public ModuleState State { get; set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        void AddModule(ModuleInfo moduleInfo);

        void Initialize();
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules => modules;

        public virtual void AddModule(ModuleInfo moduleInfo)
        {
            modules.Add(moduleInfo);
        }

        /// <summary>
        /// Prism's ModuleCatalog.Initialize instead validates the catalog. It throws for duplicate
        /// module names, unknown or cyclic dependencies, and WhenAvailable modules that depend on
        /// OnDemand ones. No such check runs here, and duplicate names are never reported.
        /// </summary>
        public virtual void Initialize()
        {
            // Dependencies named by ModuleDependency attributes are added to the infos.
            foreach (var info in modules)
            {
                var type = Type.GetType(info.ModuleType);
                if (type == null)
                    continue;
                foreach (ModuleDependencyAttribute dependency in type.GetCustomAttributes(typeof(ModuleDependencyAttribute), false))
                {
                    if (!info.DependsOn.Contains(dependency.ModuleName))
                        info.DependsOn.Add(dependency.ModuleName);
                }
            }
        }

        /// <summary>Orders the modules so that each one comes after the modules it depends on.</summary>
        public virtual IEnumerable<ModuleInfo> Sort()
        {
            var sorted = new List<ModuleInfo>();
            var visiting = new HashSet<string>();
            void Visit(ModuleInfo info)
            {
                if (sorted.Contains(info))
                    return;
                if (!visiting.Add(info.ModuleName))
                    throw new InvalidOperationException($"Cyclic module dependency at {info.ModuleName}.");
                foreach (var name in info.DependsOn)
                {
                    var dependency = modules.FirstOrDefault(m => m.ModuleName == name)
                        ?? throw new InvalidOperationException($"Module {info.ModuleName} depends on unknown module {name}.");
                    Visit(dependency);
                }
                sorted.Add(info);
            }
            modules.ForEach(Visit);
            return sorted;
        }
    }

    public interface IModuleInitializer
    {
        void Initialize(ModuleInfo moduleInfo);
    }

    public class ModuleInitializer : IModuleInitializer
    {
        private readonly IServiceLocator serviceLocator;
        private readonly ILoggerFacade loggerFacade;

        public ModuleInitializer(IServiceLocator serviceLocator, ILoggerFacade loggerFacade)
        {
            this.serviceLocator = serviceLocator;
            this.loggerFacade = loggerFacade;
        }

        /// <summary>
        /// Exceptions from loading the type, resolving the module or running its Initialize pass
        /// through unwrapped and leave State at Initializing. Prism catches them, logs them and
        /// throws ModuleInitializeException.
        /// </summary>
        public void Initialize(ModuleInfo moduleInfo)
        {
            moduleInfo.State = ModuleState.Initializing;
            var moduleType = Type.GetType(moduleInfo.ModuleType, true);
            var module = (IModule)serviceLocator.GetInstance(moduleType);
            module.Initialize();
            moduleInfo.State = ModuleState.Initialized;
            loggerFacade.Log($"Module {moduleInfo.ModuleName} initialized.", Category.Debug, Priority.Low);
        }
    }

    public interface IModuleManager
    {
        void Run();

        void LoadModule(string moduleName);
    }

    public class ModuleManager : IModuleManager
    {
        private readonly IModuleInitializer moduleInitializer;
        private readonly IModuleCatalog moduleCatalog;

        public ModuleManager(IModuleInitializer moduleInitializer, IModuleCatalog moduleCatalog, ILoggerFacade loggerFacade)
        {
            this.moduleInitializer = moduleInitializer;
            this.moduleCatalog = moduleCatalog;
        }

        public void Run()
        {
            moduleCatalog.Initialize();
            foreach (var info in Ordered().Where(m => m.InitializationMode == InitializationMode.WhenAvailable))
                Load(info);
        }

        /// <summary>
        /// An unknown name throws InvalidOperationException here, where Prism throws
        /// ModuleNotFoundException. Prism's manager also raises LoadModuleCompleted after each
        /// load, which this stub never does.
        /// </summary>
        public void LoadModule(string moduleName)
        {
            var info = moduleCatalog.Modules.FirstOrDefault(m => m.ModuleName == moduleName)
                ?? throw new InvalidOperationException($"Module {moduleName} is not in the catalog.");
            Load(info);
        }

        private IEnumerable<ModuleInfo> Ordered() => moduleCatalog is ModuleCatalog catalog ? catalog.Sort() : moduleCatalog.Modules;

        private void Load(ModuleInfo info)
        {
            if (info.State == ModuleState.Initialized)
                return;
            foreach (var dependency in info.DependsOn)
                LoadModule(dependency);
            moduleInitializer.Initialize(info);
        }
    }
}
