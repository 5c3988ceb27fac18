namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;
using System.Collections.Generic;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

/// <summary>
/// Provides access to the received data instances.
/// </summary>
public interface IDataHandler
{
    /// <summary>
    /// Returns all instances of the given type.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    IEnumerable<T> GetInstances<T>() where T : IDataTransportType;

    /// <summary>
    /// Returns the instance for the given filter.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="filter"></param>
    /// <returns></returns>
    T GetInstance<T>(ITransportTypeFilter<T> filter) where T : IDataTransportType;

    /// <summary>
    /// Returns all instances of the given transport type.
    /// </summary>
    /// <param name="transportType"></param>
    /// <returns></returns>
    IEnumerable<IDataTransportType> GetInstances(Type transportType);
}
