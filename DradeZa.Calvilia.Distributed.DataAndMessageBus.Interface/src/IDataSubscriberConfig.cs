/*
 * Data subscriber configuration that adds update and deletion handlers to the base settings; this
 * is the config type that the network manager's CreateDataSubscriber takes.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    [System.CLSCompliant(false)]
    public interface IDataSubscriberConfig<TTransportType> : IBaseConfig
        where TTransportType : IDataTransportType
    {
        EventHandler<IDataInstanceUpdatedEventArgs<TTransportType>> DataInstanceUpdated { get; set; }
        EventHandler<IDataInstanceDeletedEventArgs<TTransportType>> DataInstanceDeleted { get; set; }
    }
}
