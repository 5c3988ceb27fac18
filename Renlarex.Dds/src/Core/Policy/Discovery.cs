/*
 * Holds an immutable discovery QoS policy: three string lists (enabled transports, initial peers,
 * multicast receive addresses), a metatraffic transport priority and two flags. Instances come
 * from a DiscoveryBuilder, from a native DDS_DiscoveryQosPolicy, or from With, which copies this
 * instance into a builder, applies the caller's edits and builds a new one. ToNative writes the
 * values back into a native struct. Default is built once from the native library's initialized
 * defaults.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Infrastructure;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class Discovery : IEquatable<Discovery>
    {

        public ImmutableList<string> EnabledTransports { get; }

        public ImmutableList<string> InitialPeers { get; }

        public ImmutableList<string> MulticastReceiveAddresses { get; }

        public int MetatrafficTransportPriority { get; }

        public bool AcceptUnknownPeers { get; }

        public bool EnableEndpointDiscovery { get; }

        /// <summary>
        /// This is built once at type initialization and shared by every caller, since its values
        /// cannot change after construction.
        /// </summary>
        public static Discovery Default { get; } = CreateDefault();

        private static Discovery CreateDefault()
        {
            DDS_DiscoveryQosPolicy native;
            // initialize must run before the struct is read. The finally block runs finalize to
            // release the struct's native contents even when the constructor throws. The
            // constructor turns each native sequence into an ImmutableList before finalize runs.
            DDS_DiscoveryQosPolicy.initialize(out native);
            try
            {
                return new Discovery(ref native);
            }
            finally
            {
                DDS_DiscoveryQosPolicy.finalize(ref native);
            }
        }

        internal Discovery(
            DiscoveryBuilder data)
        {
            // ToImmutable takes a snapshot of each builder list, so later edits to the builder do
            // not reach this instance.
            EnabledTransports = data.EnabledTransports.ToImmutable();
            InitialPeers = data.InitialPeers.ToImmutable();
            MulticastReceiveAddresses = data.MulticastReceiveAddresses.ToImmutable();
            MetatrafficTransportPriority = data.MetatrafficTransportPriority;
            AcceptUnknownPeers = data.AcceptUnknownPeers;
            EnableEndpointDiscovery = data.EnableEndpointDiscovery;
        }

        internal Discovery(
            ref DDS_DiscoveryQosPolicy native)
        {
            EnabledTransports = CStringSeq.FromNative(ref native.enabled_transports).ToImmutableList();
            InitialPeers = CStringSeq.FromNative(ref native.initial_peers).ToImmutableList();
            MulticastReceiveAddresses = CStringSeq.FromNative(ref native.multicast_receive_addresses).ToImmutableList();
            MetatrafficTransportPriority = native.metatraffic_transport_priority;
            AcceptUnknownPeers = GlobalHelpers.FromNative(native.accept_unknown_peers);
            EnableEndpointDiscovery = GlobalHelpers.FromNative(native.enable_endpoint_discovery);
        }

        public Discovery With(
            Action<DiscoveryBuilder> build)
        {
            DiscoveryBuilder builder = new DiscoveryBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(
            ref DDS_DiscoveryQosPolicy native)
        {
            // Each list is written into its own native sequence, and both flags go through
            // ToNative to the native boolean type.
            CStringSeq.ToNative(EnabledTransports, ref native.enabled_transports);
            CStringSeq.ToNative(InitialPeers, ref native.initial_peers);
            CStringSeq.ToNative(MulticastReceiveAddresses, ref native.multicast_receive_addresses);
            native.metatraffic_transport_priority = MetatrafficTransportPriority;
            native.accept_unknown_peers = AcceptUnknownPeers.ToNative();
            native.enable_endpoint_discovery = EnableEndpointDiscovery.ToNative();
        }

        /// <summary>
        /// Only the list counts feed the hash, not their contents. Lists that are SequenceEqual
        /// always have equal counts, so equal instances still hash alike. For example, peers [a, b]
        /// and [b, a] give the same hash but compare unequal.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(
            EnabledTransports.Count,
            InitialPeers.Count,
            MulticastReceiveAddresses.Count,
            MetatrafficTransportPriority,
            AcceptUnknownPeers,
            EnableEndpointDiscovery);

        public override bool Equals(object other) => Equals(other as Discovery);

        public bool Equals(Discovery other)
        {
            if(other == null)
            {
                return false;
            }
            else if(ReferenceEquals(this, other))
            {
                return true;
            }
            else
            {
                // Lists are compared element by element in order, so the same transports listed in
                // a different order make two policies unequal.
                return EnabledTransports.SequenceEqual(other.EnabledTransports)
                    && InitialPeers.SequenceEqual(other.InitialPeers)
                    && MulticastReceiveAddresses.SequenceEqual(other.MulticastReceiveAddresses)
                    && MetatrafficTransportPriority == other.MetatrafficTransportPriority
                    && AcceptUnknownPeers == other.AcceptUnknownPeers
                    && EnableEndpointDiscovery == other.EnableEndpointDiscovery;
            }
        }
    } // class Discovery

} // namespace Renlarex.Dds.Core // .Policy
