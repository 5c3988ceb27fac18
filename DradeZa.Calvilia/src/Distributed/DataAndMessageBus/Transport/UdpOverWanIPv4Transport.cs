namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport {
    using Base.ExceptionHandling.Interface;
    using Base.Logging.Interface;
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using Renlarex.Dds.Core.Policy;
    using Renlarex.Dds.Domain;

    /// <summary>
    /// Configures DDS to use UDP transport over internet
    /// </summary>
    public sealed class UdpOverWanIPv4Transport : TransportSettingsBase, IEquatable<UdpOverWanIPv4Transport> {
        /// <summary>
        /// Its string form is written to the public_address property, and it takes part in equality
        /// and hashing.
        /// </summary>
        public IPAddress PublicAddress { get; }

        public override bool UsedForDiscovery { get; }

        /// <summary>
        /// Local UDP port to bind; it fills the first two comm_ports entries.
        /// </summary>
        [CLSCompliant(false)]
        public ushort BindingPort { get; }

        /// <summary>
        /// Externally reachable port; it fills the last two comm_ports entries.
        /// </summary>
        [CLSCompliant(false)]
        public ushort PublicPort { get; }

        public override int MessageSizeMax { get; }

        public override string TransportPrefix { get; }


        /// <inheritdoc />
        [CLSCompliant(false)]
        public UdpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort) :
            this(publicAddress, publicPort, 7400)
        { }

        /// <inheritdoc />
        [CLSCompliant(false)]
        public UdpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort, ushort bindingPort) :
            this(publicAddress, publicPort, true, bindingPort)
        { }

        /// <summary>
        /// Initializes a new UDP transport instance
        /// </summary>
        /// <param name="publicAddress">The a public address used for port forwarding</param>
        /// <param name="publicPort">The public port</param>
        /// <param name="useForDiscovery">Specifies whether or not peers can be established using this transport</param>
        /// <param name="bindingPort">The local port to bind to</param>
        /// <param name="messageSizeMax">Gets the maximum size of a message that can be sent via Udp</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [CLSCompliant(false)]
        public UdpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort, bool useForDiscovery, ushort bindingPort = 7400, int messageSizeMax = 1400) {
            // No argument checks are made here; the values are used as given by
            // SetTransportSettings.
            this.PublicAddress = publicAddress;
            this.BindingPort = bindingPort;
            this.PublicPort = publicPort;

            this.UsedForDiscovery = useForDiscovery;
            this.MessageSizeMax = messageSizeMax;

            TransportPrefix = "udpv4_wan";
        }

        /// <inheritdoc />
        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger) {
            TransportBuiltinMask transportMask = TransportBuiltinMask.UDPv4WAN;
            // Each port appears twice, for example binding 7400 and public 50000 give
            // "7400,7400,50000,50000".
            var commPorts = $"{BindingPort},{BindingPort},{PublicPort},{PublicPort}";

            // enable UDPv4 WAN transport
            participantQos = participantQos.WithTransportBuiltin(b2 => {
                // enable UDPv4_WAN transport
                if ((b2.Mask & transportMask) == 0) {
                    // The bit is added only when it is absent, leaving the other enabled
                    // transports as they are.
                    b2.Mask |= transportMask;
                }
            });

            // set transport wan parameters
            participantQos = participantQos.WithProperty(es => {
                // Removing first ensures an address set earlier by another entity is replaced
                // rather than kept.
                es.Remove("dds.transport.UDPv4_WAN.builtin.public_address");
                AddProperty(es, "dds.transport.UDPv4_WAN.builtin.public_address", PublicAddress.ToString());
                AddProperty(es, "dds.transport.UDPv4_WAN.builtin.comm_ports", commPorts);
            });
            logger?.Info($"Setting property {TransportPrefix} public_address = '{PublicAddress:G}', comm_ports = [{commPorts}]");

            // set multicast options if defined
            participantQos = participantQos.WithProperty(es => {
                es.Remove("dds.transport.UDPv4_WAN.builtin.multicast_enabled");
                // Unlike the IPv6 transport, an existing multicast setting is not preserved; it is
                // removed and forced to "0" on every call.
                AddProperty(es, "dds.transport.UDPv4_WAN.builtin.multicast_enabled", "0");
            });
            logger?.Info($"Setting property {TransportPrefix} multicast: multicast_enabled = '0'");

            // add all peers to list if defined
            if (UsedForDiscovery) {
                // Any existing peer starting with "udpv4_wan", in any case, suppresses adding the
                // bare entry, so it is added at most once.
                if (!peersList.Any(p => p.StartsWith(TransportPrefix, StringComparison.OrdinalIgnoreCase))) {
                    peersList.Add($"{TransportPrefix}://");
                }
            }

            // adjust max transport size
            var messageSizeMismatch = MessageSizeMax != TransportMessageSizeMaxDefault;
            // Nothing is written when the size equals TransportMessageSizeMaxDefault.
            if (messageSizeMismatch) {
                var strMessageSizeMax = MessageSizeMax.ToString(CultureInfo.InvariantCulture);
                participantQos = participantQos.WithProperty(es => {
                    AddProperty(es, "dds.transport.UDPv4_WAN.builtin.message_size_max", strMessageSizeMax);
                });
                logger?.Info($"Setting property {TransportPrefix} message_size_max = '{strMessageSizeMax}'");
            }

            return participantQos;
        }

        /// <inheritdoc />
        internal override DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList) {
            var transportMask = TransportBuiltinMask.UDPv4WAN;
            participantQos = participantQos.WithTransportBuiltin(b2 => {
                // disable UDPv4_WAN transport
                if ((b2.Mask & transportMask) > 0) {
                    // Clears only the WAN bit; the other builtin transports stay enabled.
                    b2.Mask &= ~transportMask;
                }
            });

            // Removes all four properties this transport writes; the peers list is not touched.
            participantQos = participantQos.WithProperty(es => {
                es.Remove("dds.transport.UDPv4_WAN.builtin.multicast_enabled");
                es.Remove("dds.transport.UDPv4_WAN.builtin.message_size_max");
                es.Remove("dds.transport.UDPv4_WAN.builtin.public_address");
                es.Remove("dds.transport.UDPv4_WAN.builtin.comm_ports");
            });
            return participantQos;
        }

        /// <inheritdoc />
        internal override bool IsSupportedPeerFormat(string peer) => peer.StartsWith(TransportPrefix + "://", StringComparison.InvariantCultureIgnoreCase);

        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup) {
            var discoveryMulticastMapper = new DiscoveryMulticastMapper();
            try {
                var ip = discoveryMulticastMapper.GetDiscoveryMulticastAddress(domainId, multicastGroup);
                return $"{TransportPrefix}://[{ip}]";
            }
            catch (ArgumentOutOfRangeException ex) {
                // The mapper's out-of-range error for domain or group is handed to the Rethrow
                // helper and thrown from there.
                throw ex.Rethrow();
            }
        }

        public bool Equals(UdpOverWanIPv4Transport other) {
            if (other == null) {
                return false;
            }

            // All five configuration values must match; the address is compared by value through
            // IPAddress.Equals.
            return PublicAddress.Equals(other.PublicAddress) && UsedForDiscovery.Equals(other.UsedForDiscovery) && BindingPort.Equals(other.BindingPort) && PublicPort.Equals(other.PublicPort) && MessageSizeMax.Equals(other.MessageSizeMax);
        }

        public override bool Equals(object obj) {
            return Equals(obj as UdpOverWanIPv4Transport);
        }

        public override int GetHashCode() {
            unchecked {
                // A null address contributes 0, then each further field is folded in with the
                // multiplier 397, wrapping on overflow.
                var hashCode = (PublicAddress != null ? PublicAddress.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ UsedForDiscovery.GetHashCode();
                hashCode = (hashCode * 397) ^ BindingPort.GetHashCode();
                hashCode = (hashCode * 397) ^ PublicPort.GetHashCode();
                hashCode = (hashCode * 397) ^ MessageSizeMax.GetHashCode();
                return hashCode;
            }
        }
    }
}
