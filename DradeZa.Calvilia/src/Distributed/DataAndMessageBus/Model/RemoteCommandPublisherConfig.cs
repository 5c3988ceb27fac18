using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    /// <summary>
    /// Configuration for sending remote commands. Each command sample expires after
    /// LifespanMilliseconds.
    /// </summary>
    public class RemoteCommandPublisherConfig : RemoteCommandConfig, IRemoteCommandPublisherConfig
    {
        /// <inheritdoc />
        public int LifespanMilliseconds { get; set; }

        /// <summary>
        /// Note that the transport in order to be used needs to be configured in <see cref="DataAndMessageBus.Config.LocalBusNetworkConfig"/>.
        /// </summary>
        public RemoteCommandPublisherConfig()
        {
            // Defaults to 100 ms. Commands not delivered within that time are dropped instead of
            // running late.
            this.LifespanMilliseconds = 100;
        }
    }
}
