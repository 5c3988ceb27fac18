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
    ///     TCP over LAN settings using IPv4 for an RENLAREX DDS DataAndMessageBus participant.
    /// </summary>
    /// <seealso cref="System.IEquatable{TcpOverLanIPv4Transport}" />
    public sealed class TcpOverLanIPv4Transport : TransportSettingsBase, IEquatable<TcpOverLanIPv4Transport>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="TcpOverLanIPv4Transport" /> class.
        /// </summary>
        /// <param name="bindingPort">The port to bind to, for serving client requests.</param>
        /// <param name="useForDiscovery">
        ///     true if this transport will be used by DDS Discovery traffic to announce to peers.
        ///     One use case where it would be <see langword="false" /> is when you only use the
        ///     discoverable WAN transport for user/application traffic, not for DDS discovery. In this case,
        ///     non-discoverable transports like UDP or TCP would be used for DDS Discovery traffic, and the
        ///     discoverable WAN transport would be used for application traffic. This is a supported use case.
        /// </param>
        /// <param name="messageSizeMax">Maximum message size for a message on this transport.</param>
        [CLSCompliant(false)]
        public TcpOverLanIPv4Transport(bool useForDiscovery, ushort bindingPort = 7400, int messageSizeMax = 1400)
        {
            // SetTransportSettings writes this port into the QoS; equality ignores it.
            BindingBindingPort = bindingPort;

            // The single-argument constructor passes false here, so a TCP LAN transport built from
            // just a port is never used for discovery.
            UsedForDiscovery = useForDiscovery;
            MessageSizeMax = messageSizeMax;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TcpOverLanIPv4Transport" /> class.
        /// </summary>
        /// <param name="bindingPort">The port to bind to, for serving client requests.</param>
        [CLSCompliant(false)]
        public TcpOverLanIPv4Transport(ushort bindingPort) : this(false, bindingPort)
        {
        }

        /// <summary>
        ///     The port number to serve incoming connections.
        /// </summary>
        [CLSCompliant(false)]
        public ushort BindingBindingPort { get; }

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
        ///     The transport kind that the participant uses. This property is used from within the implementation and can for
        ///     example be used for setting
        ///     up logging management.
        /// </summary>
        public override string TransportPrefix => "tcp_lan";

        /// <summary>
        ///     Sets all of the default transport properties and returns the newly-updated.
        /// </summary>
        /// <returns>
        ///     A <see cref="DomainParticipantQos" /> object with its transport settings set to the specified transport
        ///     configuration.
        /// </returns>
        /// <param name="participantQos">
        ///     A <see cref="DomainParticipantQos" /> object to be updated with the new transport
        ///     configuration.
        /// </param>
        /// <param name="peersList">Peers.</param>
        /// <param name="logger">The logger.</param>
        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger)
        {
            // Unused. The integer MessageSizeMax is passed directly below.
            var messageSizeMax = MessageSizeMax.ToString();

            // Combine with the UDP transport as backup in case the shared memory or TCP is
            // not working for some interface.
            // Per https://community.renlarex.com/forum-topic/placing-shared-memory-transport-after-udp-transport
            var itransportMask = TransportBuiltinMask.UdpV4 | TransportBuiltinMask.SharedMemory | TransportBuiltinMask.TcpV4;

            // The binding port becomes the TCPv4 server bind port, so the participant serves on it.
            participantQos = TcpTransportHelper.SetCommonTcpProperties(participantQos, "NDDS_TRANSPORT_CLASSID_TCPV4_LAN", "dds.transport.TCPv4.tcplan", BindingBindingPort);

            // TCPv4 is enabled alongside UDPv4 and shared memory. TCP and UDP get the same maximum
            // message size, and shared memory keeps its own default.
            participantQos = participantQos.WithTransportBuiltin(b => b
                .WithMask(itransportMask)
                .WithTcpV4Settings(d => d // No discovery block or multicast support.
                .WithMessageSizeMax(MessageSizeMax)
                )
                .WithUdpV4Settings(d => d // No discovery block or multicast support.
                    .WithMessageSizeMax(MessageSizeMax)
                )
            );

            // The caller must use the returned QoS; the argument is only reassigned locally.
            return participantQos;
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
            // Returns to the UDPv4 plus shared memory mask, which drops TCPv4.
            return participantQos.WithTransportBuiltin(b => b
                .WithMask(TransportBuiltinMask.UdpV4 | TransportBuiltinMask.SharedMemory)
                );
        }

        /// <summary>
        /// Determines whether this peer has a supported format for this transport.
        /// </summary>
        /// <param name="peer">Connection peer which is to be checked</param>
        /// <returns>true, if TCP in same subnet false otherwise.</returns>
        internal override bool IsSupportedPeerFormat(string peer)
        {
            // Stays false unless some local IPv4 address shares a subnet with the peer's address.
            bool res = false;
            // Ordinal prefix check: a peer is considered only if it starts with exactly
            // "tcpv4_lan". A null peer throws.
            if (!peer.StartsWith("tcpv4_lan", StringComparison.Ordinal))
            {
                return res;
            }

            // After splitting on '/', the fifth part is taken as the peer's IPv4 address. A
            // shorter string throws IndexOutOfRangeException, and a non-address throws
            // FormatException.
            string[] parts = peer.Split('/');
            IPAddress subnetAddress = IPAddress.Parse(parts[4]);
            // Every local IPv4 address is tested with its own subnet mask. If there are no
            // addresses, the result is false.
            IList<IPAddress> addresses = DataAndMessageBusUtility.Instance.GetIPAddresses(DataAndMessageBusUtility.AdressQueryOption.IPv4);
            foreach (IPAddress address in addresses)
            {
                IPAddress mask = DataAndMessageBusUtility.Instance.GetSubnetMask(address, UnicastOption.PreferExternal);
                res = DataAndMessageBusUtility.Instance.IsInSameSubnet(address, subnetAddress, mask);
                if (res)
                {
                    // The first matching interface is enough; later addresses cannot change the
                    // result.
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// Returns an address of multicast receive address for Datalad and Messagebus.
        /// </summary>
        /// <param name="domainId">The domain identifier.</param>
        /// <param name="multicastGroup">The multicast group.</param>
        /// <returns>Multicast receive address for Datalad and Messagebus as string.</returns>
        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup)
        {
            // TCP here has no multicast receive address, so the result is an empty string.
            return string.Empty;
        }

        public bool Equals(TcpOverLanIPv4Transport other)
        {
            // Any non-null instance is equal, whatever its port, discovery flag or message size.
            return other == null ? false : true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return Equals(obj as TcpOverLanIPv4Transport);
        }

        /// <summary>
        /// The constant (17 * 23) + 1 = 392 keeps the hash consistent with the type-only Equals.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = 17;
                result = (result * 23) + 1;

                return result;
            }
        }
    }
}
