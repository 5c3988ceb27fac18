/*
 * Adds a CommandReceived handler, typed by the command payload T, to the inherited topic and
 * multicast settings. The constructor sets nothing, so CommandReceived stays null until assigned.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class RemoteCommandSubscriberConfig<T> : RemoteCommandConfig, IRemoteCommandSubscriberConfig<T>
    {
        /// <inheritdoc />
        public EventHandler<CommandReceivedEventArgs<T>> CommandReceived { get; set; }

        /// <summary>
        /// <see cref="DataAndMessageBus.Config.LocalBusNetworkConfig.CommandReceivedCallbackDispatchThreadSettings"/>.
        /// </summary>
        public RemoteCommandSubscriberConfig()
        {
        }
    }
}
