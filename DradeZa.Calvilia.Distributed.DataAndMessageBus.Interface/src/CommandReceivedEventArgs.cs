/*
 * Event arguments carrying one command parameter of type T, set in the constructor and read-only
 * after that.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    public class CommandReceivedEventArgs<T> : EventArgs
    {
        public T CommandParameter { get; }

        public CommandReceivedEventArgs(T commandParameter)
        {
            CommandParameter = commandParameter;
        }
    }
}
