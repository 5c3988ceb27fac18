/*
 * Holds the settings for one replicated data type: the handlers called when an instance of the
 * transport type is updated or deleted, the QoS profile, the topic name and the coherent group.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    [System.CLSCompliant(false)]
    public class DataReplicatorConfig<TTransportType> : IDataReplicatorConfig<TTransportType>
        where TTransportType : IDataTransportType, new()
    {
        public System.EventHandler<IDataInstanceUpdatedEventArgs<TTransportType>> DataInstanceUpdated { get; set; }

        public System.EventHandler<IDataInstanceDeletedEventArgs<TTransportType>> DataInstanceDeleted { get; set; }

        public IQosProfile QosProfile { get; set; }

        public string TopicName { get; set; }

        public string CoherentGroup { get; set; }
    }
}
