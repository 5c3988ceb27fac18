namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;
using System.Collections.Generic;

using DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// Provides the capabilities to handle the loaded data contracts.
/// </summary>
internal interface IAssemblyServiceContractManager : I_InternalService
{
    /// <summary>
    /// Initializes the manager.
    /// </summary>
    /// <param name="customLoadContexts"></param>
    void Initialize(IEnumerable<ITsfAssemblyLoadContext> customLoadContexts);

    /// <summary>
    /// Gets the loaded contracts.
    /// </summary>
    IEnumerable<DataContractDto> LoadedContracts { get; }

    /// <summary>
    /// Returns the type for the given full name.
    /// </summary>
    /// <param name="fullName"></param>
    /// <returns></returns>
    Type GetTypeByFullName(string fullName);

    /// <summary>
    /// Returns the type for the given name.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    Type GetTypeByName(string name);

    /// <summary>
    /// Returns all service contract types.
    /// </summary>
    /// <returns></returns>
    IEnumerable<Type> GetServiceContractTypes();

    /// <summary>
    /// Sets the data models to load.
    /// </summary>
    /// <param name="dataModelsToLoad"></param>
    void SetDataModels(IEnumerable<string> dataModelsToLoad);
}
