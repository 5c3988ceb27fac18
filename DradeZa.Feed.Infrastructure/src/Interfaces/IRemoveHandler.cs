using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Counterpart of IReceiveHandler for removed data instances.
/// </summary>
public interface IRemoveHandler
{
    /// <summary>
    /// Notifies the subscribers about every removed data instance.
    /// </summary>
    IObservable<DataTransportReceivedEventArgs> DataInstanceRemovedObservable { get; }

    /// <summary>
    /// Callback runs for each removed instance of T; parallel works as in IReceiveHandler.
    /// </summary>
    IResult Subscribe<T>(Action<T> callback, bool parallel = false) where T : IDataTransportType;

    /// <summary>
    /// Untyped variant; ignoreOwnMessage skips instances this participant removed itself.
    /// </summary>
    IResult Subscribe(Type transportType, ReceiveDelegate callback, bool ignoreOwnMessage = false, bool parallel = false);

    /// <summary>
    /// Stops delivery to a callback registered through the generic Subscribe.
    /// </summary>
    IResult Unsubscribe<T>(Action<T> callback) where T : IDataTransportType;

    /// <summary>
    /// Stops delivery to a callback registered through the untyped Subscribe.
    /// </summary>
    IResult Unsubscribe(Type transportType, ReceiveDelegate callback);

    /// <summary>
    /// Observe removals received for <typeparamref name="T"/> topic.
    /// </summary>
    IObservable<T> Removals<T>() where T : IDataTransportType;
}
