/*
 * A settable configuration for a data publisher: QoS profile, topic name and optional coherent
 * group, each null until assigned.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher
{
    public class DataPublisherConfig : IDataPublisherConfig
    {
        public IQosProfile QosProfile { get; set; }

        public string TopicName { get; set; }
        public string CoherentGroup { get; set; }

        public DataPublisherConfig()
        {
        }
    }
}
