/*
 * Internal throttling queue: Initialize sets the throttle and an optional item equality function,
 * items are enqueued or removed, and ThrottleOver reports an item.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

internal interface IMonitoringEndpointThrottleQueue<TQueueItem> : IDisposable, IInitializable
{
    void Initialize(int throttle, Func<TQueueItem, TQueueItem, bool> equalFunc = null);
    void Enqueue(TQueueItem item);
    void Remove(TQueueItem item);
    event EventHandler<TQueueItem> ThrottleOver;
}
