/*
 * Base QoS profile with a settable multicast group and a read-only publication priority, whose
 * values come from the enum declared below.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public interface IQosProfile
    {
        int MulticastGroup { get; set; }

        PublicationPriorityKind Priority { get; }
    }

    public enum PublicationPriorityKind
    {
        Normal,
        Highest,
        AboveNormal,
        BelowNormal,
        Lowest,
        Idle,
        Low,
        Medium,
        High,
        Critical,
        Background,
        Liveliness,
    }
}
