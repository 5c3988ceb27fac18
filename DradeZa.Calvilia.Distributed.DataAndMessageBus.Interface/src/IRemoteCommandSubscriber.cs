/*
 * Command subscriber contract whose event delivers received command parameters of type T.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public interface IRemoteCommandSubscriber<T> : IBusParticipant
    {
        event EventHandler<CommandReceivedEventArgs<T>> CommandReceived;
    }
}
