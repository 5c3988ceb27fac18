/*
 * Event arguments that carry the connection status reported with a connection status change.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class ConnectionStatusChangedEventArgs : EventArgs
    {
        public ConnectionStatus ConnectionStatus { get; }

        public ConnectionStatusChangedEventArgs(ConnectionStatus connectionStatus)
        {
            ConnectionStatus = connectionStatus;
        }
    }
}
