/*
 * Adds a settable typed command handler; because it is a property, not an event, each assignment
 * replaces any earlier handler.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class RemoteCommandSubscriberConfig<T> : RemoteCommandConfig, IRemoteCommandSubscriberConfig<T>
    {
        public EventHandler<CommandReceivedEventArgs<T>> CommandReceived { get; set; }

    }
}
