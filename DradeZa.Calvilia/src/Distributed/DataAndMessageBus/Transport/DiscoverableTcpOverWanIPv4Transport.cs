using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using DradeZa.Calvilia.Base.Logging.Interface;
using System;
using System.Collections.Generic;
using System.Net;
using System.Collections.Immutable;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    /// <summary>
    ///     TCP over WAN settings using IPv4 for an RENLAREX DDS DataAndMessageBus participant.
    /// </summary>
    /// <seealso cref="System.IEquatable{DiscoverableTcpOverWanIPv4Transport}" />
    public sealed class DiscoverableTcpOverWanIPv4Transport : TransportSettingsBase, IEquatable<DiscoverableTcpOverWanIPv4Transport>
    {
        /// <summary>
        /// Base of the interface name used in the participant property keys; SetTransportSettings
        /// appends an index, giving "ddsTransportInterfaceName0", and then a property suffix after
        /// an underscore.
        /// </summary>
        private const string INTERFACE_NAME_BASE = "ddsTransportInterfaceName";
        /// <summary>
        /// Address written into the interface address property, so that no concrete local address
        /// is fixed in the configuration at the time the settings are applied.
        /// </summary>
        private const string INTERFACE_ADDRESS_NO_ADDRESS = "0.0.0.0";

        /// <summary>
        ///     Initializes a new instance of the <see cref="DiscoverableTcpOverWanIPv4Transport" /> class.
        /// </summary>
        /// <param name="publicAddress">
        ///     The IPv4 public/routable IP address of the internal NAT to the entity.<para></para>
        ///     To be used if used for discovery.
        /// </param>
        /// <param name="publicPort">
        ///     Port number for the public <paramref name="publicAddress" /> for incoming connections. Must be
        ///     forwarded to the binding port.
        /// </param>
        [CLSCompliant(false)]
        public DiscoverableTcpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort) : this(publicAddress, publicPort, 7400)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DiscoverableTcpOverWanIPv4Transport" /> class.
        /// </summary>
        /// <param name="publicAddress">The public/routable IP address of the entity.</param>
        /// <param name="publicPort">Port number for the public <paramref name="publicAddress" /> for incoming connections.
        /// The TCP traffic is directed towards this port to the <paramref name="bindingPort" /> over PAT/NAT.</param>
        /// <param name="bindingPort">The port to bind to and serve client requests.</param>
        [CLSCompliant(false)]
        public DiscoverableTcpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort, ushort bindingPort)
            : this(publicAddress, publicPort, true, bindingPort)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DiscoverableTcpOverWanIPv4Transport" /> class.
        /// </summary>
        /// <param name="publicAddress">The public/routable IP address of the entity.</param>
        /// <param name="publicPort">Port number for the public <paramref name="publicAddress" /> for incoming connections.
        /// The TCP traffic is directed towards this port to the <paramref name="bindingPort" /> over PAT/NAT.</param>
        /// <param name="useForDiscovery">
        ///     true if this transport will be used by DDS Discovery traffic to announce to peers.
        ///     One use case where it would be <see langword="false" /> is when you only use the
        ///     discoverable WAN transport for user/application traffic, not for DDS discovery. In this case,
        ///     non-discoverable transports like UDP or TCP would be used for DDS Discovery traffic, and the
        ///     discoverable WAN transport would be used for application traffic. This is a supported use case.
        /// </param>
        /// <param name="bindingPort">The port to bind to, for serving client requests.</param>
        /// <param name="messageSizeMax">Maximum message size for a message on this transport.</param>
        [CLSCompliant(false)]
        public DiscoverableTcpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort, bool useForDiscovery, ushort bindingPort = 7400, int messageSizeMax = 1400)
        {
            // No argument is checked. A null publicAddress is accepted here and only fails later,
            // in SetTransportSettings, Equals or GetHashCode, which all dereference it.
            PublicAddress = publicAddress;
            PublicPort = publicPort;
            BindingPort = bindingPort;
            // UsedForDiscovery and MessageSizeMax are stored, but Equals and GetHashCode do not
            // use them. Two instances that differ only in these values compare equal.
            UsedForDiscovery = useForDiscovery;
            MessageSizeMax = messageSizeMax;
        }

        /// <summary>
        ///     The port number to serve incoming connections.
        /// </summary>
        [CLSCompliant(false)]
        public ushort BindingPort { get; }

        /// <summary>
        ///     The IPv4 public/routable IP address of the internal NAT to the entity.<para></para>
        ///     To be used if used for discovery.
        /// </summary>
        public IPAddress PublicAddress { get; }

        /// <summary>
        ///     A boolean value indicating whether or not this transport will be used by DDS Discovery traffic.
        /// </summary>
        /// <remarks>
        ///     One use case where it would be <see langword="false" /> is when you only use the
        ///     discoverable WAN transport for user/application traffic, not for DDS discovery. In this case,
        ///     non-discoverable transports like UDP or TCP would be used for DDS Discovery traffic, and the
        ///     discoverable WAN transport would be used for application traffic. This is a supported use case.
        /// </remarks>
        public override bool UsedForDiscovery { get; }

        /// <summary>
        ///     Maximum message size for a message on this transport.
        /// </summary>
        public override int MessageSizeMax { get; }

        /// <summary>
        ///     Port of the public IP address for incoming connections. The TCP traffic is directed towards this port to the
        ///     <see cref="BindingPort" /> over PAT/NAT.
        /// </summary>
        [CLSCompliant(false)]
        public ushort PublicPort { get; }

        /// <summary>
        ///     The transport kind that the participant uses. This property is used from within the implementation and can for
        ///     example be used for setting
        ///     up logging management.
        /// </summary>
        public override string TransportPrefix => "discoverable_wan";

        /// <summary>
        ///     Sets all of the default transport properties and returns the newly-updated
        ///     <see cref="DomainParticipantQos" />.
        /// </summary>
        /// <returns>
        ///     A <see cref="DomainParticipantQos" /> object with its transport settings set to the specified transport
        ///     configuration.
        /// </returns>
        /// <param name="participantQos">
        ///     A <see cref="DomainParticipantQos" /> object to be updated with the new transport
        ///     configuration.
        /// </param>
        /// <param name="peersList">Discovery peers.</param>
        /// <param name="logger">The desired logging level.</param>
        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger)
        {
            // Enable automatic IP-mapping for the UDP plugin, which is used for initial discovery traffic.
            // This makes it possible to communicate with the local network (using a private IP) and with the public internet (using a public IP).
            // For this, the application (or in this case RENLAREX DDS) must monitor the IP addresses of the computer and forward them
            // to the StK Distributed Connection Handler by calling DataAndMessageBusControl.InterfaceNetworkAddressUpdateAsync().
            string interfaceName = INTERFACE_NAME_BASE + "0";
            // Only one interface, index 0, is configured. The address and public address
            // properties below both use this same key prefix.
            string interfaceAddress = INTERFACE_ADDRESS_NO_ADDRESS;

            // The binding port becomes the TCPv4 server bind port, so the participant serves on it.
            participantQos = TcpTransportHelper.SetCommonTcpProperties(participantQos, "NDDS_TRANSPORT_CLASSID_TCPV4_WAN", "dds.transport.TCPv4.dtcpwan", BindingPort);

            // Set some TCP-over-WAN specific properties so that
            // PortalApps explicitly does not use these settings
            return participantQos
                .SetPropertyUnique(p => p[interfaceName + "_" + "address"] = new Property.Entry(interfaceAddress))
                .SetPropertyUnique(p => p[interfaceName + "_" + "publicAddress"] = new Property.Entry(PublicAddress.ToString()))
                .WithTransportBuiltin(b => b
                    .WithMask(TransportBuiltinMask.None)
                );
        }

        /// <summary>
        ///     Return ParticipantQos buildert without transport settings.
        /// </summary>
        /// <param name="participantQos">
        ///     A <see cref="DomainParticipantQos" /> object to be updated with the new transport
        ///     configuration.
        /// </param>
        /// <param name="peersList">Discovery Peers</param>
        /// <returns>A Participant Qos builder with the transport settings set to the specified transport configuration.</returns>
        internal override DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList)
        {
            // Set some TCP-over-WAN specific properties back again so that
            // PortalApps explicitly uses these settings.
            return participantQos.WithTransportBuiltin(b => b
                    .WithMask(TransportBuiltinMask.UdpV4 | TransportBuiltinMask.SharedMemory)
            );
        }

        /// <summary>
        /// No peer string counts as supported by this transport, so peers are never matched to it
        /// by format.
        /// </summary>
        internal override bool IsSupportedPeerFormat(string peer)
        {
            return false;
        }

        /// <summary>
        /// This transport has no multicast receive address. Callers get an empty string, not null.
        /// </summary>
        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup)
        {
            return string.Empty;
        }

        public bool Equals(DiscoverableTcpOverWanIPv4Transport other)
        {
            // The reference comparison is on purpose. An instance compared with null, or with a
            // non-matching type through Equals(object), is unequal.
            if (other == null)
            {
                return false;
            }

            // Equality covers only the public endpoint and the binding port, and this must stay in
            // step with GetHashCode below.
            return PublicAddress.Equals(other.PublicAddress) &&
                PublicPort == other.PublicPort &&
                BindingPort == other.BindingPort;
        }

        public override bool Equals(object obj)
        {
            // The shortcut skips the field comparison when both sides are the same instance,
            // including the case where PublicAddress is null.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return Equals(obj as DiscoverableTcpOverWanIPv4Transport);
        }

        /// <summary>
        /// The hash combines the same three fields as Equals, so equal instances hash alike.
        /// Overflow simply wraps inside unchecked.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // The 17/23 multiply-add mixes the fields in order. With a field hash of h it
                // becomes 17 * 23 + h = 391 + h after the first field.
                int result = 17;
                result = (result * 23) + PublicAddress.GetHashCode();
                result = (result * 23) + PublicPort.GetHashCode();
                result = (result * 23) + BindingPort.GetHashCode();

                return result;
            }
        }
    }
}
