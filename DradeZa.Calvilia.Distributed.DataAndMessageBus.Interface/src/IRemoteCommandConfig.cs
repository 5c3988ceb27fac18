/*
 * Settings for remote command participants: topic and multicast group, with publishers also
 * setting a lifespan in milliseconds.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public interface IRemoteCommandConfig
    {
        string TopicName { get; set; }
        int MulticastGroup { get; set; }
    }

    public interface IRemoteCommandPublisherConfig : IRemoteCommandConfig
    {
        int LifespanMilliseconds { get; set; }
    }
}
