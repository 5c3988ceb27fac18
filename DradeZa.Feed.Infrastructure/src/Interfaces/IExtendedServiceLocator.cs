namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

/// <summary>
/// Provides access to the extended services.
/// </summary>
public interface IExtendedServiceLocator : IInitializable, IDisposable
{
    /// <summary>
    /// Returns the extended service of the given type.
    /// </summary>
    /// <typeparam name="TExtendedService"></typeparam>
    /// <returns></returns>
    TExtendedService GetExtendedService<TExtendedService>() where TExtendedService : class, IExtendedService;
}
