/*
 * Event data carrying the new connection status, settable only inside this class.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class ConnectionStatusChangedEventArgs : EventArgs
    {
        public ConnectionStatus ConnectionStatus { get; private set; }
    }
}
