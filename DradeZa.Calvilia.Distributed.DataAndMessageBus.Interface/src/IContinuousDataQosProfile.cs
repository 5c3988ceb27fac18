/*
 * QoS profile for continuous data that adds a minimum update interval to its priority.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public interface IContinuousDataQosProfile : IQosProfile
    {
        PublicationPriorityKind Priority { get; }
        int MinUpdateInterval { get; }
    }
}
