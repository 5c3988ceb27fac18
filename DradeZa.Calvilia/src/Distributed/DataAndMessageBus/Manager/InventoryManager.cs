/*
 * Keeps an inventory of bus network managers, starting with the local manager's metadata and keyed
 * by instance handle for peers. Initialize sizes the participant QoS resource limits from the
 * user-data capacity, initializes the registry with that QoS, resets the inventory and raises
 * LocalBusCreated. Enable and Disable register and unregister the local metadata with the
 * registry, passing this manager along. Each peer sample arrives through OnParticipantDataUpdated,
 * which merges it into the inventory and raises a presence event. DeInitialize, also reached
 * through Dispose, tears down the registry and raises LocalBusDestroyed.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;
    using Base.ExceptionHandling.Interface;
    using Exception;
    using Handler;
    using Model;
    using QoS;
    using Renlarex.Dds.Core;
    using Renlarex.Dds.Core.Status;
    using Renlarex.Dds.Domain;
    using Renlarex.Dds.Topics;
    using Subscriber;

    internal sealed partial class InventoryManager : IDisposable
    {
        public event EventHandler<BusPresenceChangedEventArgs> BusPresenceChanged;

        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        /// <summary>
        /// Builds a new ReadOnlyActualCollection around the inventory on each access.
        /// </summary>
        public ReadOnlyActualCollection<BusNetworkManagerMetadata> Inventory =>
            new ReadOnlyActualCollection<BusNetworkManagerMetadata>(this.inventory);

        public void Initialize(
            DomainParticipant domainParticipant,
            DomainParticipantQos domainParticipantQos,
            IEnumerable<string> busNetworksIds,
            IDictionary<string, string> authorizationProperties)
        {
            // The capacity counts the authorization properties merged with the failover/failback
            // property, plus every bus network id encoded as a partition.
            var userDataCapacity = GetUserDataBytesCount(
                DataWriterUtils.CloneAndMergeProperties(authorizationProperties, Constants.FailoverFailbackPropertyName, Constants.FailoverFailbackPropertyValue),
                busNetworksIds.ToList());

            // Only lowers the key length limit down to the locator maximum plus 4, and never
            // raises it.
            if (domainParticipantQos.ResourceLimits.Instance.SerializedInstanceMaxKeyLength >
                BusNetworkManagerMetadata.MAXIMUM_LOCATOR_LENGTH_WITH_PARTITIONS + 4)
            {
                domainParticipantQos.ResourceLimits.Instance.SerializedInstanceMaxKeyLength =
                    BusNetworkManagerMetadata.MAXIMUM_LOCATOR_LENGTH_WITH_PARTITIONS + 4;
            }

            // Capacity divided by the size of one serialized local metadata, rounded up, so 100
            // bytes over 30-byte metadata gives 3.33, which becomes 4.
            var maxBusNetworkManagersSupported = Convert.ToInt32(
                Math.Ceiling((decimal)userDataCapacity / this.serializeMetaData().Length));
            // The same count sets both the initial and the maximum allocation for local writer
            // topics and remote reader topics.
            domainParticipantQos.ResourceLimits.Initial.Writer.LocalTopicAllocation =
                maxBusNetworkManagersSupported;
            domainParticipantQos.ResourceLimits.Writer.LocalTopicAllocation = maxBusNetworkManagersSupported;
            domainParticipantQos.ResourceLimits.Initial.Reader.RemoteTopicAllocation =
                maxBusNetworkManagersSupported;
            domainParticipantQos.ResourceLimits.Reader.RemoteTopicAllocation = maxBusNetworkManagersSupported;

            // Runs after the QoS edits above so the registry is set up with the adjusted limits.
            this.busInventoryRegistry.Initialize(domainParticipant, domainParticipantQos);

            // After clearing, the inventory again holds just the local manager's metadata.
            this.inventory.Clear();
            this.inventory.Add(this.busNetworkManagerMetaData);
            // Ids are added to the existing set, so duplicates are ignored and ids from an earlier
            // call are kept.
            this.busNetworksOfInterest.UnionWith(busNetworksIds);

            this.BusPresenceChanged?.Invoke(this, new BusPresenceChangedEventArgs(BusPresenceKind.LocalBusCreated, null));
        }

        public void Enable()
        {
            // The local metadata is registered before the registry is enabled.
            this.busInventoryRegistry.Register(this.busNetworkManagerMetaData, this);
            this.busInventoryRegistry.Enable();
        }

        public void Disable()
        {
            // The local metadata is unregistered before the registry is disabled, reversing the
            // order used by Enable.
            this.busInventoryRegistry.Unregister(this.busNetworkManagerMetaData, this);
            this.busInventoryRegistry.Disable();
        }

        public void DeInitialize()
        {
            this.busInventoryRegistry.DeInitialize();

            this.BusPresenceChanged?.Invoke(this, new BusPresenceChangedEventArgs(BusPresenceKind.LocalBusDestroyed, null));
        }

        /// <summary>
        /// A sample that is not alive and not yet known adds no entry. The presence event fires on
        /// every sample, even when nothing changed.
        /// </summary>
        public void OnParticipantDataUpdated(
            CalviliaSampleInfo sampleInfo,
            ParticipantBuiltinTopicData sample,
            SerializedBusNetworkManagerMetadata peerMetaData)
        {
            string managerName = peerMetaData.ManagerName;

            // Get NEW CalviliaBusNetworkManagerMetadata from serialized data
            var newPeerState = BusNetworkManagerMetadata.FromSerialized(peerMetaData);

            // Modify existing state or add to inventory; a bus that is not alive is never added.
            if ((sampleInfo.ViewState & ViewState.ALIVE_MASK) != 0 || this.inventory.ContainsKey(sampleInfo.InstanceHandle))
            {
                // For a new handle the factory stores the peer's state when the sample is alive.
                // For a known handle, the result of OnBusNetworkManagerMetadataUpdated replaces
                // the entry, and that result is null when the view state has neither the NEW nor
                // the NOT_NEW bit.
                this.inventory.AddOrUpdate(
                    sampleInfo.InstanceHandle,
                    (theHandle) =>
                        {
                            if ((sampleInfo.ViewState & ViewState.ALIVE_MASK) != 0)
                            {
                                return newPeerState;
                            }

                            return null;
                        },
                    (theHandle, theFoundState) => this.OnBusNetworkManagerMetadataUpdated(sampleInfo, newPeerState));
            }

            // Alive samples report NewBus and all others BusLost, each with the manager name taken
            // from the serialized metadata.
            if ((sampleInfo.ViewState & ViewState.ALIVE_MASK) != 0)
            {
                this.BusPresenceChanged?.Invoke(this, new BusPresenceChangedEventArgs(BusPresenceKind.NewBus, managerName));
            }
            else
            {
                this.BusPresenceChanged?.Invoke(this, new BusPresenceChangedEventArgs(BusPresenceKind.BusLost, managerName));
            }
        }

        /// <summary>
        /// Rebuilds the local metadata with every field copied except the connection status. Only
        /// the field is replaced, and the new object is not put into the inventory here.
        /// </summary>
        public void UpdateLocalConnectionStatus(ConnectionStatus connectionStatus)
        {
            this.busNetworkManagerMetaData = new BusNetworkManagerMetadata(
                this.busNetworkManagerMetaData.ManagerName,
                this.busNetworkManagerMetaData.DomainId,
                this.busNetworkManagerMetaData.Stratum,
                connectionStatus,
                this.busNetworkManagerMetaData.ElevationCounter,
                this.busNetworkManagerMetaData.IsMaster,
                this.busNetworkManagerMetaData.Mode,
                this.busNetworkManagerMetaData.UniqueId,
                this.busNetworkManagerMetaData.PublicationEnabled,
                this.busNetworkManagerMetaData.LastUpdated,
                this.busNetworkManagerMetaData.Reason);
        }

        /// <summary>
        ///     Convert <paramref name="authorizationProperties" /> to user data byte length
        /// </summary>
        /// <param name="authorizationProperties">Dictionary of properties to convert</param>
        /// <param name="partitions">List of partitions to convert</param>
        /// <returns>user data byte length</returns>
        public static int GetUserDataBytesCount(
            Dictionary<string, string> authorizationProperties,
            List<string> partitions)
        {
            // Null properties give 0 and the partitions are then not counted at all.
            ImmutableList<byte> user_data_bytes = ImmutableList.Create<byte>();

            if (authorizationProperties == null)
            {
                return user_data_bytes.Count;
            }

            user_data_bytes = DataWriterUtils.ConvertPropertiesToBytes(authorizationProperties, user_data_bytes);

            // One count byte comes first, and the cast wraps, so 256 partitions are counted as 0.
            user_data_bytes = user_data_bytes.Add((byte)partitions.Count);
            foreach (var onePartition in partitions.Select(p => System.Text.Encoding.UTF8.GetBytes(p)))
            {
                // The check is on the UTF-8 byte length, so a partition over 65535 bytes throws
                // BusNetworkException.
                if (onePartition.Length > ushort.MaxValue)
                {
                    throw new BusNetworkException(
                        $"Can't transform partition {System.Text.Encoding.UTF8.GetString(onePartition)}, it's too long (max is {ushort.MaxValue}");
                }

                // Each partition takes a 4-byte int length prefix followed by its bytes, so
                // partitions "A" and "BC" add 1 + (4+1) + (4+2) = 12 bytes after the property
                // bytes.
                user_data_bytes = user_data_bytes.AddRange(BitConverter.GetBytes(onePartition.Length));
                user_data_bytes = user_data_bytes.AddRange(onePartition);
            }

            return user_data_bytes.Count;
        }

        /// <summary>
        /// DeInitialize runs on every Dispose, so LocalBusDestroyed is raised again even if
        /// DeInitialize was already called.
        /// </summary>
        public void Dispose()
        {
            this.DeInitialize();
        }

        private BusNetworkManagerMetadata OnBusNetworkManagerMetadataUpdated(
            CalviliaSampleInfo sampleInfo,
            BusNetworkManagerMetadata updatedBusNetworkManagerMetadata)
        {
            // A view state with neither the NEW nor the NOT_NEW bit yields null instead of
            // metadata.
            if ((sampleInfo.ViewState & (ViewState.NEW_MASK | ViewState.NOT_NEW_MASK)) == 0)
            {
                return null;
            }

            // No matter if there was an update or an insertion we have to update the metadata
            var updatedState = new BusNetworkManagerMetadata(updatedBusNetworkManagerMetadata.ManagerName,
                updatedBusNetworkManagerMetadata.DomainId,
                updatedBusNetworkManagerMetadata.Stratum,
                updatedBusNetworkManagerMetadata.ConnectionStatus,
                updatedBusNetworkManagerMetadata.ElevationCounter,
                updatedBusNetworkManagerMetadata.IsMaster,
                updatedBusNetworkManagerMetadata.Mode,
                updatedBusNetworkManagerMetadata.UniqueId,
                updatedBusNetworkManagerMetadata.PublicationEnabled,
                updatedBusNetworkManagerMetadata.LastUpdated,
                updatedBusNetworkManagerMetadata.Reason);
            return updatedState;
        }
    }
}
