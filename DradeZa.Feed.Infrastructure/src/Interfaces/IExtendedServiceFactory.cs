namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

/// <summary>
/// Provides the capabilities to create extended services.
/// </summary>
internal interface IExtendedServiceFactory
{
    /// <summary>
    /// Returns the extended service of the given type.
    /// </summary>
    /// <typeparam name="TExtendedService"></typeparam>
    /// <returns></returns>
    TExtendedService GetExtendedService<TExtendedService>() where TExtendedService : class, IExtendedService;

    /// <summary>
    /// Registers an initializer for the given extended service type.
    /// </summary>
    /// <typeparam name="TExtendedService"></typeparam>
    /// <param name="initializer"></param>
    void RegisterInitializer<TExtendedService>(Action<TExtendedService> initializer) where TExtendedService : IExtendedService;
}
