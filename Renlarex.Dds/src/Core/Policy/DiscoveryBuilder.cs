/*
 * Holds an editable copy of Discovery settings: the public constructor turns each immutable list
 * of the given Discovery into a list builder and copies the scalar values, callers change the
 * properties, and Build hands this object to the Discovery constructor.
 */
using System.Collections.Immutable;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Represents the configuration of core DDS discovery (see <see cref="Discovery"/>).
    /// </summary>
    public sealed class DiscoveryBuilder
    {
        /// <summary>
        /// Initializes a new mutable object.
        /// </summary>
        public DiscoveryBuilder(Discovery data)
        {
            // Builders from ToBuilder can be edited in place without changing the lists held by
            // the source Discovery.
            EnabledTransports = data.EnabledTransports.ToBuilder();
            InitialPeers = data.InitialPeers.ToBuilder();
            MulticastReceiveAddresses = data.MulticastReceiveAddresses.ToBuilder();
            MetatrafficTransportPriority = data.MetatrafficTransportPriority;
            AcceptUnknownPeers = data.AcceptUnknownPeers;
            EnableEndpointDiscovery = data.EnableEndpointDiscovery;
        }

        /// <summary>
        /// The list properties stay null here until they are assigned.
        /// </summary>
        internal DiscoveryBuilder()
        {
        }

        public ImmutableList<string>.Builder EnabledTransports { get; set; }
        public ImmutableList<string>.Builder InitialPeers { get; set; }
        public ImmutableList<string>.Builder MulticastReceiveAddresses { get; set; }
        public int MetatrafficTransportPriority { get; set; }
        public bool AcceptUnknownPeers { get; set; }
        public bool EnableEndpointDiscovery { get; set; }

        public Discovery Build()
        {
            return new Discovery(this);
        }
    }
}
