using DradeZa.Feed.Infrastructure.Models;
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Delivers received data updates; deletions go through IRemoveHandler instead.
/// </summary>
public interface IReceiveHandler
{
    /// <summary>
    /// Create an event notification for all received data update.
    /// Notify the subscribers about a received data update.
    /// </summary>
    IObservable<DataTransportReceivedEventArgs> DataInstanceReceivedObservable { get; }

    /// <summary>
    /// Subscribe on received data according the <typeparamref name="T"/>. The subscriber is called on every
    /// time the data changes. Instances of deleted data are not forwarded, to identify deleted instances use <see cref="Subscribe{T}(System.Action{T}, bool, bool)"/>.
    /// Keep in mind that all subscriptions happening after receive of some initial <c>DCPS</c>-messages.
    /// Therefore callback of all received events could be lost. To avoid loss of data set
    /// the optional parameter <paramref name="repeatCallbackForInitialInstances"/> to have the subscriber called also for instances received already.
    /// </summary>
    /// <typeparam name="T">Type of data to subscribe.</typeparam>
    /// <param name="callback">Callback to invoke on receive of data <typeparamref name="T"/>, within the callback data received of that type must not be changed.</param>
    /// <param name="repeatCallbackForInitialInstances">In case set to false, the call-back will not be called and just receive events on changes, when callback is subscribed</param>
    /// <param name="parallel">Specifies if this call back/task shall be executed in parallel to other call backs/tasks. In case of false, The call-back will be executed at most once the at the same time as other call-backs/tasks, but still block other onces. Default: false</param>
    /// <returns>An <see cref="IResult"/> containing the details if the subscribe was successful.</returns>
    IResult Subscribe<T>(Action<T> callback, bool repeatCallbackForInitialInstances = false, bool parallel = false) where T : IDataTransportType;
        
    /// <summary>
    /// Subscribe on received data according the <typeparamref name="callback"/>. The subscriber is called on every
    /// time the data changes. Instances of deleted data are not forwarded, to identify deleted instances use <see cref="Subscribe(System.Type, System.Action{DradeZa.Feed.Infrastructure.Models.ReceiveEventArgs}, bool, bool)"/>.
    /// Keep in mind that all subscriptions happening after receive of some initial <c>DCPS</c>-messages.
    /// Therefore callback of all received events could be lost. To avoid loss of data set
    /// the optional parameter <paramref name="repeatCallbackForInitialInstances"/> to have the subscriber called also for instances received already.
    /// </summary>
    /// <param name="callback">Callback to invoke on receive of data, within the callback data received of that type must not be changed.</param>
    /// <param name="repeatCallbackForInitialInstances">In case set to false, the call-back will not be called and just receive events on changes, when callback is subscribed</param>
    /// <param name="parallel">Specifies if this call back/task shall be executed in parallel to other call backs/tasks. In case of false, The call-back will be executed at most once the at the same time as other call-backbacks/task, but still block other once. Warn: Enabling this property means that
    /// callbacks could be called multiple times at same time and allso executed in paralled with own other call-backs. Default: false</param>
    /// <param name="transportType"> Type of callback to subscribe on.</param>
    /// <returns>An <see cref="IResult"/> containing the details if the subscribe was successful.</returns>
    IResult Subscribe(Type transportType, ReceiveDelegate callback, bool repeatCallbackForInitialInstances = false, bool ignoreOwnMessage = false, bool parallel = false);
        
    /// <summary>
    /// Unsubscribe any callback delegate from receiving data of the <typeparamref name="callback"/>.
    /// </summary>
    /// <param name="callback">Callbackdelegate to remove from the subscription list.</param>
    /// <returns>An <see cref="IResult"/> containing the details if the unsubscribe was successful.</returns>
    IResult Unsubscribe<T>(Action<T> callback) where T : IDataTransportType;

    /// <summary>
    /// Unsubscribe any callback delegate from receiving data of the <typeparamref name="callback"/>.
    /// </summary>
    /// <param name="callback">Callbackdelegate to remove from the subscription list.</param>
    /// <returns>An <see cref="IResult"/> containing the details if the unsubscribe was successful.</returns>
    IResult Unsubscribe(Type transportType, ReceiveDelegate callback);

    /// <summary>
    /// Observe updates (not deletes) received for <typeparamref name="T"/> topic.
    /// </summary>
    /// <typeparam name="T">Interested <see cref="IDataTransportType"/></typeparam>
    /// <param name="repeatCallbackForInitialInstances">In case set to false, the call-back will not be called and just receive events on changes, when callback is subscribed</param>
    /// <returns><see cref="IObservable{T}"/> notifying on receive of updates.</returns>
    IObservable<T> Updates<T>(bool repeatCallbackForInitialInstances = false) where T : IDataTransportType;

    /// <summary>
    /// Repeat all receive callbacks which where called for
    /// <typeparamref name="T"/>
    /// </summary>
    /// <param name="transportType">Type of callback to subscribe on.</param>
    /// <returns>An <see cref="IResult"/> containing the details if the repeat was successful.</returns>
    IResult Repeat<T>() where T : IDataTransportType;

    /// <summary>
    /// Repeat all receive callbacks which where called for
    /// <paramref name="transportType"/>
    /// </summary>
    /// <param name="transportType">Type of callback to subscribe on.</param>
    /// <returns>An <see cref="IResult"/> containing the details if the repeat was successful.</returns>
    IResult Repeat(Type transportType);

    /// <summary>
    /// Repeat specific receive callback sfor
    /// <paramref name="callback"/>
    /// </summary>
    /// <param name="callback">Callbackdelegate to repeat.</param>
    /// <returns>An <see cref="IResult"/> containing the details if the repeat was successful.</returns>
    IResult Repeat<T>(Action<T> callback) where T : IDataTransportType;

    /// <summary>
    /// Repeat specific receive callback sfor
    /// <paramref name="callback"/>
    /// </summary>
    /// <param name="callback">Callbackdelegate to repeat.</param>
    /// <returns>An <see cref="IResult"/> containing the details if the repeat was successful.</returns>
    IResult Repeat(Type transportType, ReceiveDelegate callback);
}
