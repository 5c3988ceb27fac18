using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using DradeZa.Calvilia.Base.Logging.Interface;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;


namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    /// <summary>
    ///     UDP over IPv4 transport settings for a RENLAREX DDS DataAndMessageBus participant.
    /// </summary>
    /// <seealso cref="System.IEquatable{UdpOverIPv4Transport}" />
    public sealed class UdpOverIPv4Transport : TransportSettingsBase, IEquatable<UdpOverIPv4Transport>
    {
        /// <summary>
        /// The default maximum UDP message size, also used for the shared-memory settings that this
        /// transport configures.
        /// </summary>
        private const int DEFAULT_UDP_MESSAGE_SIZE_MAX = 1400; // RENLAREX DDS default
        /// <summary>
        /// TTL is limited to 0 to 32 inclusive, and the constructor rejects anything outside that
        /// range.
        /// </summary>
        private const int MULTICAST_TTL_MIN = 0;
        private const int MULTICAST_TTL_MAX = 32;

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="UdpOverIPv4Transport" /> class.
        /// </summary>
        /// <param name="hasMulticastSupport">
        ///     true if multicast should be
        ///     used, false otherwise.
        /// </param>
        /// <param name="useForDiscovery">
        ///     true if this transport will be used by DDS Discovery traffic to announce to peers.
        ///     One use case where it would be <see langword="false" /> is when you only use the
        ///     discoverable WAN transport for user/application traffic, not for DDS discovery. In this case,
        ///     non-discoverable transports like UDP or TCP would be used for DDS Discovery traffic, and the
        ///     discoverable WAN transport would be used for application traffic. This is a supported use case.
        /// </param>
        /// <param name="multicastTtl">The multicast TTL. Default: 2</param>
        /// <param name="messageSizeMax">Maximum message size for a message on this transport.</param>
        public UdpOverIPv4Transport(bool hasMulticastSupport, bool useForDiscovery, int multicastTtl = 2,
            int messageSizeMax = DEFAULT_UDP_MESSAGE_SIZE_MAX)
        {
            // Both bounds are inclusive: 0 and 32 are accepted, -1 and 33 throw.
            if ((multicastTtl < MULTICAST_TTL_MIN) || (multicastTtl > MULTICAST_TTL_MAX))
            {
                throw new ArgumentOutOfRangeException(paramName: nameof(multicastTtl), actualValue: multicastTtl,
                    message:
                    $"Expected {nameof(multicastTtl)} falls in range [{MULTICAST_TTL_MIN}, {MULTICAST_TTL_MAX}].");
            }

            // messageSizeMax is not range-checked. It goes unchanged to both the UDP and
            // shared-memory settings.
            HasMulticastSupport = hasMulticastSupport;
            MulticastTtl = multicastTtl;
            MessageSizeMax = messageSizeMax;
            UsedForDiscovery = useForDiscovery;
        }

        #endregion


        /// <summary>
        ///     Initializes a new instance of the <see cref="UdpOverIPv4Transport" /> class.
        ///     Setting up a multicast supportive transport.
        /// </summary>
        public UdpOverIPv4Transport()
            : this(true, true)
        {
        }

        #region Public properties

        /// <summary>
        ///     A boolean value indicating whether or not this transport provides multicast support.
        /// </summary>
        public bool HasMulticastSupport { get; }

        /// <summary>
        ///     The default time-to-live (TTL) field for IPv4 multicast locators.
        /// </summary>
        public int MulticastTtl { get; }

        /// <summary>
        ///     Maximum message size for a message on this transport.
        /// </summary>
        public override int MessageSizeMax { get; }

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
        ///     The transport kind that the participant uses. This property is used from within the implementation and can for
        ///     example be used for setting
        ///     up logging management.
        /// </summary>
        public override string TransportPrefix => "udp";

        #endregion

        #region Internal methods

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
        /// <param name="peersList">The dds discovery peers.</param>
        /// <param name="logger">The logger.</param>
        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger)
        {
            // These three strings are unused. The typed values are passed to the builders below.
            var multicastSupport = HasMulticastSupport.ToString();
            var messageSizeMax = MessageSizeMax.ToString();
            var multicastTtl = MulticastTtl.ToString();

            // Shared memory is always enabled alongside UDPv4, in both branches.
            var itransportMask = TransportBuiltinMask.UdpV4 | TransportBuiltinMask.SharedMemory;
            // Without multicast, discovery relies on the given peersList and is switched on only
            // when UsedForDiscovery is set. The TTL is not applied in this branch.
            if (!HasMulticastSupport) // Create a discovery for non-multicast based transports
            {
                return participantQos
                    .WithTransportBuiltin(b => b
                        .WithMask(itransportMask)
                        .WithUdpV4Settings(d => d
                            .WithDiscovery(discovery => discovery
                                .WithInitialPeers(peersList)
                                .WithEnable(UsedForDiscovery)
                                .WithMulticastForTransportsWithoutMulticast(HasMulticastSupport)
                            )
                            .WithMessageSizeMax(MessageSizeMax)
                        )
                        .WithSharedMemorySettings(d => d
                            .WithMessageSizeMax(MessageSizeMax)
                        )
                    );
            }
            else
            {
                // With multicast, no discovery block is set, so peersList is ignored. Only TTL and
                // message size are configured.
                return participantQos
                    .WithTransportBuiltin(b => b
                        .WithMask(itransportMask)
                        .WithUdpV4Settings(d => d // No discovery block or multicast support
                            .WithTtl(MulticastTtl)
                            .WithMessageSizeMax(MessageSizeMax)
                        )
                        .WithSharedMemorySettings(d => d
                            .WithMessageSizeMax(MessageSizeMax)
                        )
                    );
            }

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
            // This enables discovery with the inverse of UsedForDiscovery, while TTL and message
            // size are reapplied from this instance.
            return participantQos.WithTransportBuiltin(b => b
                    .WithMask(TransportBuiltinMask.UdpV4 | TransportBuiltinMask.SharedMemory)
                    .WithUdpV4Settings(d => d
                        .WithDiscovery(discovery => discovery.WithEnable(!UsedForDiscovery))
                        .WithTtl(MulticastTtl)
                        .WithMessageSizeMax(MessageSizeMax)
                        )
                    );

        }


        /// <summary>
        /// Determines whether this peer has a supported format for this transport.
        /// </summary>
        /// <param name="peer">Connection peer which is to be checked</param>
        /// <returns>true for UDP v4 support</returns>
        internal override bool IsSupportedPeerFormat(string peer)
        {
            // Three peer formats are accepted: any "udpv4" prefix, any address starting with
            // "239.255", or exactly "builtin.udpv4". The first two checks are ordinal.
            return peer.StartsWith("udpv4", StringComparison.Ordinal) || peer.StartsWith("239.255", StringComparison.Ordinal) || peer.Equals("builtin.udpv4");
        }

        /// <summary>
        /// Returns an address of multicast receive address for Datalad and Messagebus.
        /// </summary>
        /// <param name="domainId">The domain identifier.</param>
        /// <param name="multicastGroup">The multicast group.</param>
        /// <returns>Multicast receive address for Datalad and Messagebus as string.</returns>
        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup)
        {
            var remoteMulticastAddress = "udpv4";

            // The third octet is 200 + domainId, so a domainId above 55 gives an octet above 255,
            // and so does a group outside 0 to 255. Neither is checked.
            remoteMulticastAddress += LOCATOR_TRANSPORT_ADDRESS_SEPARATOR + "239.255." + (200 + domainId) + "." + multicastGroup;

            return remoteMulticastAddress;
        }

        public bool Equals(UdpOverIPv4Transport other)
        {
            if (other == null)
            {
                return false;
            }

            // Equality compares all four configured values, and this must stay in step with
            // GetHashCode.
            return HasMulticastSupport == other.HasMulticastSupport &&
                   MulticastTtl == other.MulticastTtl &&
                   MessageSizeMax == other.MessageSizeMax &&
                   UsedForDiscovery == other.UsedForDiscovery;
        }

        public override bool Equals(object obj)
        {
            // Reference identity short-circuits. Otherwise a null or a different type gives false
            // through the typed Equals.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return Equals(obj as UdpOverIPv4Transport);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The same four fields as Equals, mixed with the 17/23 multiply-add. Overflow
                // wraps inside unchecked.
                int result = 17;
                result = (result * 23) + HasMulticastSupport.GetHashCode();
                result = (result * 23) + MulticastTtl.GetHashCode();
                result = (result * 23) + MessageSizeMax.GetHashCode();
                result = (result * 23) + UsedForDiscovery.GetHashCode();

                return result;
            }
        }

        #endregion
    }
}
