/*
 * Event arguments for a change in a bus network manager's presence, carrying its metadata together
 * with its name and connection status.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class BusPresenceChangedEventArgs : EventArgs
    {
        public string BusNetworkManagerName { get; }

        public ConnectionStatus ConnectionStatus { get; }

        public BusNetworkManagerMetadata BusNetworkManagerMetadata { get; }

        /// <summary>
        /// With null metadata, the name and status keep their default values. The status is a
        /// snapshot and does not follow later Update calls on the metadata.
        /// </summary>
        internal BusPresenceChangedEventArgs(BusNetworkManagerMetadata metadata)
        {
            this.BusNetworkManagerMetadata = metadata;
            if (metadata != null)
            {
                this.BusNetworkManagerName = metadata.BusNetworkManagerName;
                this.ConnectionStatus = metadata.serializedMetadata.ConnectionStatus;
            }
        }
    }
}
