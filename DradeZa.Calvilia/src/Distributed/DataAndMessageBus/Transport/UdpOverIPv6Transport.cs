namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport {
    using Base.ExceptionHandling.Interface;
    using Base.Logging.Interface;
    using Renlarex.Dds.Core.Policy;
    using Renlarex.Dds.Domain;
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Configures DDS to use UDP transport for IPv6
    /// </summary>
    /// <remarks>
    /// It does not modify what's already set by other entities.
    ///
    /// See: <see>
    /// https://community.renlarex.com/static/documentation/connext-dds/6.1.1/doc/manuals/connext_dds_professional/users_manual/html_files/RENLAREX_ConnextDDS_CoreLibraries_UsersManual/Content/UsersManual/TRANSPORT_UDP__UDPv6.htm
    /// </see></remarks>
    public sealed class UdpOverIPv6Transport : TransportSettingsBase, IEquatable<UdpOverIPv6Transport> {

        public bool HasMulticastSupport { get; }

        /// <summary>
        /// Written as the multicast_ttl property; defaults to 2 when not given.
        /// </summary>
        public int MulticastTtl { get; }

        /// <summary>
        /// A property is written only when this differs from TransportMessageSizeMaxDefault; the
        /// constructor default is 1400.
        /// </summary>
        public override int MessageSizeMax { get; }

        public override bool UsedForDiscovery { get; }

        /// <summary>
        /// Fixed to "udpv6"; it is used both to match peer strings and to build multicast locators.
        /// </summary>
        public override string TransportPrefix { get; }

        /// <summary>
        /// Initializes a new UDP transport instance
        /// </summary>
        /// <param name="hasMulticastSupport">Specifies whether or not multicast is supporoted by the UDP transport</param>
        /// <param name="useForDiscovery">Specifies whether or not peers can be established using this transport</param>
        /// <param name="multicastTtl">Defines the time multicast packets can be transmitted</param>
        /// <param name="messageSizeMax">Gets the maximum size of a message that can be sent via Udp</param>
        public UdpOverIPv6Transport(bool hasMulticastSupport, bool useForDiscovery, int multicastTtl = 2, int messageSizeMax = 1400)
        {
            HasMulticastSupport = hasMulticastSupport;
            MulticastTtl = multicastTtl;
            UsedForDiscovery = useForDiscovery;
            MessageSizeMax = messageSizeMax;

            TransportPrefix = "udpv6";
        }

        /// <summary>
        /// Enables multicast and discovery, with TTL 2 and a maximum message size of 1400.
        /// </summary>
        public UdpOverIPv6Transport() :
            this(true, true)
        { }

        /// <inheritdoc/>
        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger)
        {
            var transportMask = TransportBuiltinMask.UDPv6;
            // Stays null unless the mask is actually changed, so the log line below is written
            // only on a real change.
            string newValue = null;

            participantQos = participantQos.WithTransportBuiltin(b2 => {
                // enable UDPv6 transport
                if (!b2.Mask.HasFlag(TransportBuiltinMask.UDPv6))
                {
                    // OR-ing in the bit leaves any other builtin transports already enabled.
                    b2.Mask |= transportMask;
                    newValue = b2.Mask.ToString();
                }
            });
            if (newValue != null)
            {
                logger?.Info($"Updating builtin transports. New value: '{newValue}'");
            }

            // add all peers to list if defined
            if (UsedForDiscovery)
            {
                if (!peersList.Any(p => p.StartsWith(TransportPrefix, StringComparison.OrdinalIgnoreCase)))
                {
                    peersList.Add($"{TransportPrefix}://");
                }
            }

            // set multicast options if defined
            if (HasMulticastSupport)
            {
                // The invariant culture keeps the number free of locale-specific formatting in the
                // property string.
                var strMulticastTtl = MulticastTtl.ToString(CultureInfo.InvariantCulture);
                participantQos = participantQos.WithProperty(es =>
                {
                    // A multicast_enabled entry that another entity set is kept; the TTL is
                    // added without removal.
                    if (!es.ContainsKey("dds.transport.UDPv6.builtin.multicast_enabled"))
                    {
                        AddProperty(es, "dds.transport.UDPv6.builtin.multicast_enabled", "1");
                    }
                    // The TTL is passed to AddProperty whether or not multicast_enabled was
                    // already present.
                    AddProperty(es, "dds.transport.UDPv6.builtin.multicast_ttl", strMulticastTtl);
                }
                );
                logger?.Info($"Setting property {TransportPrefix} multicast: multicast_enabled = '1', multicast_ttl = '{strMulticastTtl}'");
            }

            // adjust max transport size
            var messageSizeMismatch = MessageSizeMax != TransportMessageSizeMaxDefault;
            // For example, constructing with messageSizeMax 9000 writes "9000", while a value
            // equal to the default writes no property at all.
            if (messageSizeMismatch)
            {
                var strMessageSizeMax = MessageSizeMax.ToString(CultureInfo.InvariantCulture);
                participantQos = participantQos.WithProperty(es =>
                {
                    AddProperty(es, "dds.transport.UDPv6.builtin.message_size_max", strMessageSizeMax);
                }
                );
                logger?.Info($"Setting property {TransportPrefix} message_size_max = '{strMessageSizeMax}'");
            }

            return participantQos;
        }

        /// <inheritdoc/>
        internal override DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList)
        {
            var transportMask = TransportBuiltinMask.UDPv6;
            participantQos = participantQos.WithTransportBuiltin(b2 =>
            {
                if (b2.Mask.HasFlag(transportMask))
                {
                    // AND-ing with the complement clears only the UDPv6 bit and keeps the other
                    // transports.
                    b2.Mask &= ~transportMask;
                }
            }
            );

            // All three properties are removed regardless of which entity set them, and the peers
            // list is left unchanged.
            participantQos = participantQos.WithProperty(es =>
            {
                es.Remove("dds.transport.UDPv6.builtin.multicast_enabled");
                es.Remove("dds.transport.UDPv6.builtin.multicast_ttl");
                es.Remove("dds.transport.UDPv6.builtin.message_size_max");
            });
            return participantQos;
        }

        internal override bool IsSupportedPeerFormat(string peer) => peer.StartsWith(TransportPrefix + "://", StringComparison.InvariantCultureIgnoreCase);


        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup)
        {
            var discoveryMulticastMapper = new DiscoveryMulticastMapper();
            try
            {
                // A domain or group outside the mapper's range raises ArgumentOutOfRangeException,
                // which the catch below passes to the Rethrow helper.
                var ip = discoveryMulticastMapper.GetDiscoveryMulticastAddress(domainId, multicastGroup);
                return $"{TransportPrefix}://[{ip}]";
            }
            catch (ArgumentOutOfRangeException ex)
            {
                throw ex.Rethrow<ArgumentOutOfRangeException>();
            }
        }

        public bool Equals(UdpOverIPv6Transport other) {
            if (other == null) {
                return false;
            }

            // TransportPrefix is excluded because it is the same constant for every instance.
            return MessageSizeMax.Equals(other.MessageSizeMax) && HasMulticastSupport.Equals(other.HasMulticastSupport) && MulticastTtl.Equals(other.MulticastTtl) && UsedForDiscovery.Equals(other.UsedForDiscovery);
        }

        public override bool Equals(object obj) {
            return Equals(obj as UdpOverIPv6Transport);
        }

        public override int GetHashCode() {
            unchecked {
                // Hashing uses the same four fields as Equals, combined with the multiplier 397;
                // unchecked lets the products wrap instead of throwing on overflow.
                var hashCode = MessageSizeMax.GetHashCode();
                hashCode = (hashCode * 397) ^ HasMulticastSupport.GetHashCode();
                hashCode = (hashCode * 397) ^ MulticastTtl.GetHashCode();
                hashCode = (hashCode * 397) ^ UsedForDiscovery.GetHashCode();
                return hashCode;
            }
        }
    }
}
