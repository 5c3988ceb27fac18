/*
 * Internal record of one bus network manager's state: its name, instance handle, parsed metadata,
 * connection status and a Modified flag.
 */
using Renlarex.Dds.Core;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal class BusNetworkManagerState
    {
        public bool Modified { get; set; }

        public string BusNetworkManagerName { get; set; }

        /// <summary>
        /// Write-only; each assignment parses the string into a new metadata object and replaces
        /// Metadata.
        /// </summary>
        public string SerializedMetaData { set { Metadata = new SerializedBusNetworkManagerMetadata(value); } }

        public InstanceHandle InstanceHandle { get; private set; }

        public SerializedBusNetworkManagerMetadata Metadata { get; private set; }

        public ConnectionStatus ConnectionStatus { get; set; }
    }
}
