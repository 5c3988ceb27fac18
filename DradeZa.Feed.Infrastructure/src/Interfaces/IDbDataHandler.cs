namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

/// <summary>
/// Provides a data handler, which gives access to stored data instances.
/// </summary>
public interface IDbDataHandler : IDataHandler
{
    /// <summary>
    /// Sets the date and time (UTC).
    /// </summary>
    /// <param name="utcDateTime"></param>
    void SetDateTime(DateTime utcDateTime);

    /// <summary>
    /// Returns the previous instance for the given message id.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="messageId"></param>
    /// <returns></returns>
    T GetPreviousInstance<T>(int messageId) where T : IDataTransportType;
}
