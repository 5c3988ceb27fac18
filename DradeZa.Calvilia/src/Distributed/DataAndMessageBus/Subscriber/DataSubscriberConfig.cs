/*
 * Plain settings holder for a typed data subscriber: optional update and delete handlers, a QoS
 * profile, the topic name and a coherent group. It performs no validation, and each reference
 * property stays null until it is assigned.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    public class DataSubscriberConfig<TTransportType> : IDataSubscriberConfig<TTransportType>
        where TTransportType : IDataTransportType
    {

        /// <inheritdoc/>
        public EventHandler<IDataInstanceUpdatedEventArgs<TTransportType>> DataInstanceUpdated { get; set; }

        /// <inheritdoc/>
        public EventHandler<IDataInstanceDeletedEventArgs<TTransportType>> DataInstanceDeleted { get; set; }

        /// <inheritdoc/>
        public IQosProfile QosProfile { get; set; }

        /// <inheritdoc/>
        public string TopicName { get; set; }

        /// <inheritdoc/>
        public string CoherentGroup { get; set; }
    }
}
