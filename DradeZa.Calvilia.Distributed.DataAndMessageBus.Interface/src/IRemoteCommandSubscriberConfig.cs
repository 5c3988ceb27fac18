/*
 * Command subscriber settings that add the CommandReceived handler supplied when the subscriber is
 * created.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public interface IRemoteCommandSubscriberConfig<T> : IRemoteCommandConfig
    {
        EventHandler<CommandReceivedEventArgs<T>> CommandReceived { get; set; }
    }
}
