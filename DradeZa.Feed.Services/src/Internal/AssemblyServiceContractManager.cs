/*
 * Keeps the data model assemblies that have been registered and the public types they export, and
 * looks types up by full or short name. Initialize must supply the load contexts before the string
 * overload of SetDataModels runs. That overload tries each context in order, then falls back to
 * Assembly.Load, and logs and drops any name that fails. The survivors go to the Assembly
 * overload, which rejects nulls and duplicate simple names before adding anything. LoadedContracts
 * projects the stored assemblies into DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Exceptions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.Services.Internal
{
    internal class AssemblyServiceContractManager : IAssemblyServiceContractManager, I_InternalService
    {
        public bool Initialized { get; private set; }

        private readonly List<Type> _exportedTypes;
        private readonly List<Assembly> _dataContracts;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private IEnumerable<ITsfAssemblyLoadContext> _loadContexts;

        public AssemblyServiceContractManager(ILoggingApplicationHandler loggingApplicationHandler)
        {
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler))
                .IsNotNull();

            _loggingApplicationHandler = loggingApplicationHandler;

            _exportedTypes = new List<Type>();
            _dataContracts = new List<Assembly>();
        }

        public Type GetTypeByFullName(string fullName)
        {
            // Exact FullName match, taking the first in registration order; returns null when no
            // type matches.
            var type = _exportedTypes.FirstOrDefault(x => x.FullName.Equals(fullName));
            return type;
        }

        public Type GetTypeByName(string name)
        {
            // Short names can repeat across assemblies, in which case the earliest registered type
            // wins.
            var type = _exportedTypes.FirstOrDefault(x => x.Name.Equals(name));
            return type;
        }

        public IEnumerable<Type> GetServiceContractTypes()
        {
            return _exportedTypes;
        }

        internal void SetDataModels(IEnumerable<Assembly> dataModelsToLoad)
        {
            if (dataModelsToLoad == null)
            {
                return;
            }

            var assemblies = dataModelsToLoad.ToList();
            // A null entry throws InvalidDataContractException before any state changes.
            if (assemblies.Any(p => p == null))
            {
                throw new InvalidDataContractException();
            }

            // Duplicates are simple names repeated within the batch, or already registered, with
            // version ignored by the comparer. For example, batch [A, A] reports "A", and batch
            // [B] after B was registered reports "B". Union lists each name once.
            var duplicates = assemblies.GroupBy(p => p.GetName().Name)
                .Where(p => p.Count() > 1)
                .Select(p => p.Key)
                .Union(assemblies.Intersect(_dataContracts, new DataContractsEqualityComparer()).ToList().Select(p => p.GetName().Name)).ToList();

            if (duplicates.Any())
            {
                throw new DuplicateDataContractException(string.Join(", ", duplicates) + " already set as assembly.");
            }

            // Both lists change only after every check passes, so a rejected batch leaves earlier
            // registrations intact.
            _dataContracts.AddRange(assemblies);
            _exportedTypes.AddRange(assemblies.SelectMany(p => p.GetExportedTypes()));
        }

        public void SetDataModels(IEnumerable<string> dataModelsToLoad)
        {
            if (dataModelsToLoad == null)
            {
                return;
            }

            // Select is lazy; the loads run once, when the other overload calls ToList.
            // _loadContexts must be set by Initialize first, otherwise the loop throws inside the
            // try, and every name is logged and dropped.
            var loadedDataModelsAssemblies = dataModelsToLoad.Select(assemblyName =>
            {
                try
                {
                    foreach (var loadContext in _loadContexts)
                    {
                        var loadedAssembly = loadContext.Get(assemblyName);
                        if (loadedAssembly != null)
                        {
                            return loadedAssembly;
                        }
                    }

                    return Assembly.Load(assemblyName);
                }
                catch (Exception ex)
                {
                    // A failing name is logged and mapped to null, which the Where removes, so the
                    // other names still load.
                    _loggingApplicationHandler.Error(ex,
                        $"Unable to load TSF data model assembly {assemblyName}.");
                    return null;
                }
            }).Where(x => x != null);

            this.SetDataModels(loadedDataModelsAssemblies);
        }

        public void Initialize(IEnumerable<ITsfAssemblyLoadContext> customLoadContexts)
        {
            _loadContexts = customLoadContexts;
            Initialized = true;
        }

        public IEnumerable<DataContractDto> LoadedContracts { get
            {
                // Fresh DTOs are built on each enumeration from the current list of data
                // contracts.
                return _dataContracts.Select(p => new DataContractDto
                {
                    DataContractAssembly = p,
                    FullName = p.FullName,
                    Name = p.GetName().Name,
                    ContractVersion = p.GetName().Version
                });
            }
        }
    }

    /// <summary>
    /// Treats assemblies as equal by simple name alone, so different versions of the same name
    /// collide; two nulls are equal.
    /// </summary>
    internal class DataContractsEqualityComparer : IEqualityComparer<Assembly>
    {
        public bool Equals(Assembly x, Assembly y)
        {
            if (x == null && y == null)
            {
                return true;
            }
            if (x == null || y == null)
            {
                return false;
            }

            return x.GetName().Name == y.GetName().Name;
        }

        public int GetHashCode(Assembly obj)
        {
            return obj.GetName().Name.GetHashCode();
        }
    }
}
