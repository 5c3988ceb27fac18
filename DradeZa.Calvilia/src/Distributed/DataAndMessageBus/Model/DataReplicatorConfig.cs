/*
 * Settings for a data subscriber: callbacks for updated and deleted instances, a QoS profile, a
 * topic name and an optional coherent group name. The type parameter must be a transport type with
 * a public parameterless constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Justification="Reviewed OK")]
    [CLSCompliant(false)]
    public class DataReplicatorConfig<TTransportType> : IDataSubscriberConfig<TTransportType>
        where TTransportType : IDataTransportType, new()
    {
        /// <summary>
        /// These callbacks are plain delegate properties rather than events, so assigning a new
        /// value replaces the old one.
        /// </summary>
        public EventHandler<IDataInstanceUpdatedEventArgs<TTransportType>> DataInstanceUpdated { get; set; }
        public EventHandler<IDataInstanceDeletedEventArgs<TTransportType>> DataInstanceDeleted { get; set; }
        public IQosProfile QosProfile { get; set; }
        public string TopicName { get; set; }
        public string CoherentGroup { get; set; }
    }
}
