/*
 * Represents one bus network manager, tied to the instance handle of its DDS participant.
 * Partitions and connection status are read live from the current serialized metadata.
 * AuthorizationProperties is taken from that metadata at construction and on each Update, and is
 * an empty dictionary when the metadata carries none.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.DynamicData;
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class BusNetworkManagerMetadata : IInventoryState
    {
        public IReadOnlyDictionary<string, string> AuthorizationProperties { get; private set; }
        public string BusNetworkManagerName { get; private set; }
        public IReadOnlyCollection<string> BusPartitions => serializedMetadata.Partitions;
        public ConnectionStatus ConnectionStatus => serializedMetadata.ConnectionStatus;

        internal InstanceHandle participantHandle { get; }

        internal SerializedBusNetworkManagerMetadata serializedMetadata { get; private set; }

        internal BusNetworkManagerMetadata(InstanceHandle participantHandle, SerializedBusNetworkManagerMetadata serializedMetadata, string managerName)
        {
            BusNetworkManagerName = managerName;
            this.serializedMetadata = serializedMetadata;
            this.AuthorizationProperties = serializedMetadata.AuthorizationProperties ?? new Dictionary<string, string>();
            this.participantHandle = participantHandle;
        }

        /// <summary>
        /// Replaces the serialized metadata, so BusPartitions and ConnectionStatus follow the newer
        /// sample; the name and participant handle keep their first values.
        /// </summary>
        internal void Update(SerializedBusNetworkManagerMetadata serializedMetadata)
        {
            this.serializedMetadata = serializedMetadata;
            this.AuthorizationProperties = serializedMetadata.AuthorizationProperties ?? new Dictionary<string, string>();
        }
    }
}
