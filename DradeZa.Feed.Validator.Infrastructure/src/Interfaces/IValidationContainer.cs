/*
 * Disposable service container that resolves one instance or all registered instances of a
 * service, by generic argument or by Type.
 */
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    /// <summary>
    /// Internal container 
    /// </summary>
    public interface IValidationContainer : IDisposable
    {
        IEnumerable<object> GetAllInstances(Type type);
        IEnumerable<TService> GetAllInstances<TService>() where TService : class;
        TService GetInstance<TService>() where TService : class;
    }
}
