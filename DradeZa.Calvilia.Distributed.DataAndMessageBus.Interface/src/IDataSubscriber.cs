/*
 * Subscriber contract that exposes received data instances as a read-only notifying collection and
 * offers events for instance updates and deletions.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public interface IDataSubscriber<T> : IBusParticipant
        where T : IDataTransportType
    {
        event EventHandler<IDataInstanceUpdatedEventArgs<T>> DataInstanceUpdated;
        event EventHandler<IDataInstanceDeletedEventArgs<T>> DataInstanceDeleted;

        IReadOnlyNotifyCollection<T> DataInstances { get; }
    }
}
