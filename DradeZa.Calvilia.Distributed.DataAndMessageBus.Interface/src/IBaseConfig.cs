/*
 * Settings common to data participant configurations: the QoS profile, topic name and coherent
 * group.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public interface IBaseConfig
    {
        IQosProfile QosProfile { get; set; }
        string TopicName { get; set; }
        string CoherentGroup { get; set; }
    }
}
