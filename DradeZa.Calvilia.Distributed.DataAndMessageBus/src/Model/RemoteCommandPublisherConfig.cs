/*
 * Adds a lifespan in milliseconds, 3000 unless set, to the shared remote command settings.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class RemoteCommandPublisherConfig : RemoteCommandConfig, IRemoteCommandPublisherConfig
    {
        public int LifespanMilliseconds { get; set; } = 3000;
    }
}
