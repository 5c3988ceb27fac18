/*
 * Describes a peer bus network manager for inventory purposes. Its name, partitions and
 * authorization properties are not stored here: they read through to a
 * SerializedBusNetworkManagerMetadata object, which Update replaces as a whole. ConnectionStatus
 * and the participant handle can be set only from inside the class.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Renlarex.Dds.Core;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class BusNetworkManagerMetadata : IInventoryState
    {
        public IReadOnlyDictionary<string, string> AuthorizationProperties { get { return _metadata.AuthorizationProperties; } }
        public string BusNetworkManagerName { get { return _metadata.BusNetworkManagerName; } }
        public IReadOnlyCollection<string> BusPartitions { get { return _metadata.BusPartitions; } }
        public ConnectionStatus ConnectionStatus { get; private set; }

        private SerializedBusNetworkManagerMetadata _metadata;

        internal InstanceHandle participantHandle { get; private set; }

        internal SerializedBusNetworkManagerMetadata serializedMetadata { get { return _metadata; } }

        /// <summary>
        /// The three pass-through getters need this to have run at least once, because _metadata
        /// starts unset and they read from it directly.
        /// </summary>
        internal void Update(SerializedBusNetworkManagerMetadata serializedMetadata)
        {
            _metadata = serializedMetadata;
        }
    }
}
