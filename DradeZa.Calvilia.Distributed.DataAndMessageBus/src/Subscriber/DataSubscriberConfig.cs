/*
 * Settable holder of what DataSubscriber reads at construction: optional update and delete
 * handlers it attaches, and the QoS profile, topic name and coherent group it passes to its base.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    public class DataSubscriberConfig<TTransportType> : IDataSubscriberConfig<TTransportType>
        where TTransportType : IDataTransportType
    {
        public System.EventHandler<IDataInstanceUpdatedEventArgs<TTransportType>> DataInstanceUpdated { get; set; }
        public System.EventHandler<IDataInstanceDeletedEventArgs<TTransportType>> DataInstanceDeleted { get; set; }
        public IQosProfile QosProfile { get; set; }
        public string TopicName { get; set; }
        public string CoherentGroup { get; set; }
    }
}
