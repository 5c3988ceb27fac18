/*
 * Event data for a peer appearing or changing on the bus: its name, connection status and
 * metadata, all set only inside the class.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class BusPresenceChangedEventArgs : EventArgs
    {
        public string BusNetworkManagerName { get; private set; }
        public ConnectionStatus ConnectionStatus { get; private set; }
        public BusNetworkManagerMetadata BusNetworkManagerMetadata { get; private set; }
    }
}
