/*
 * Factory for the two QoS profile kinds. Each kind has a parameterless overload and one that takes
 * a priority, and only continuous data also accepts a minimum update interval.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public interface IQosParser
    {
        IContinuousDataQosProfile CreateContinuousDataQosProfile(PublicationPriorityKind priority);
        IContinuousDataQosProfile CreateContinuousDataQosProfile(PublicationPriorityKind priority, int minUpdateInterval);
        IContinuousDataQosProfile CreateContinuousDataQosProfile();
        IStateInformationQosProfile CreateStateInformationQosProfile(PublicationPriorityKind priority);
        IStateInformationQosProfile CreateStateInformationQosProfile();
    }
}
