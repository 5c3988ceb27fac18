using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using DradeZa.Calvilia.Base.Logging.Interface;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    /// <summary>
    ///     Shared memory IPv4 transport settings for a RENLAREX DDS DataAndMessageBus participant.
    /// </summary>
    /// <seealso cref="System.IEquatable{SharedMemoryTransport}" />
    public sealed class SharedMemoryTransport : TransportSettingsBase, IEquatable<SharedMemoryTransport>
    {
        /// <summary>
        /// Default maximum message size for shared memory, 64 KiB. This is much larger than the UDP
        /// default of 1400 used by the other transports.
        /// </summary>
        private const int DEFAULT_SHMEM_MESSAGE_SIZE_MAX = 65536; // RENLAREX DDS default
        private const int DEFAULT_UDP_MESSAGE_SIZE_MAX = 1400;
        private const string SHMEM_SEGMENT_ID_PROPERTY_NAME = "sharedMemSegmentId";
        /// <summary>
        /// This value is passed to DDS as is, as a string, and must not be converted.
        /// </summary>
        private const string SHMEM_SEGMENT_ID_PROPERTY_VALUE = "0XFF";

        /// <summary>
        ///     Initializes a new instance of the <see cref="SharedMemoryTransport" /> class.
        /// </summary>
        public SharedMemoryTransport() : this(true)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SharedMemoryTransport" /> class.
        /// </summary>
        /// <param name="useForDiscovery">
        ///     true if this transport will be used by DDS Discovery traffic to announce to peers.
        ///     One use case where it would be <see langword="false" /> is when you only use the
        ///     discoverable WAN transport for user/application traffic, not for DDS discovery. In this case,
        ///     non-discoverable transports like UDP or TCP would be used for DDS Discovery traffic, and the
        ///     discoverable WAN transport would be used for application traffic. This is a supported use case.
        /// </param>
        /// <param name="messageSizeMax">Maximum message size for a message on this transport.</param>
        public SharedMemoryTransport(bool useForDiscovery, int messageSizeMax = DEFAULT_SHMEM_MESSAGE_SIZE_MAX)
        {
            // None of the constructor values affect equality. All SharedMemoryTransport instances
            // compare equal and share one hash code.
            UsedForDiscovery = useForDiscovery;
            MessageSizeMax = messageSizeMax;
        }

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
        public override string TransportPrefix => "shmem";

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
        /// <param name="peersList">Discovery Peers</param>
        /// <param name="logger">The desired logging level.</param>
        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger)
        {
            // Shared memory comes first in the mask, and UDPv4 is added as a fallback below.
            // Removing UDP would leave no path to peers on other hosts.
            var itransportMask = TransportBuiltinMask.SharedMemory;

            // Combine with the UDP transport as backup in case the shared memory is
            // not working for some interface.
            // per https://community.renlarex.com/forum-topic/placing-shared-memory-transport-after-udp-transport
            itransportMask |= TransportBuiltinMask.UdpV4;

            // Unused. The size is passed as an int to WithMessageSizeMax below.
            var strMessageSizeMax = MessageSizeMax.ToString();

            // MessageSizeMax applies to the shared-memory settings; the fallback UDP path uses it
            // only up to the UDP default size.
            return participantQos.WithTransportBuiltin(b => b
                        .WithMask(itransportMask)
                        .WithSharedMemorySettings(d => d // No discovery block or multicast support.
                            .WithMessageSizeMax(MessageSizeMax)
                            .SetPropertyUnique(p => p[SHMEM_SEGMENT_ID_PROPERTY_NAME] = new Property.Entry(SHMEM_SEGMENT_ID_PROPERTY_VALUE))
                        )
                        .WithUdpV4Settings(d => d // No discovery block or multicast support.
                            .WithMessageSizeMax(Math.Min(MessageSizeMax, DEFAULT_UDP_MESSAGE_SIZE_MAX))
                        )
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
            // Restores the mask to UDPv4 plus shared memory, the same base mask the other
            // transports restore.
            return participantQos.WithTransportBuiltin(b => b
                .WithMask(TransportBuiltinMask.UdpV4 | TransportBuiltinMask.SharedMemory)
                );
        }

        /// <summary>
        /// Determines whether this peer has a supported format for this transport.
        /// </summary>
        /// <param name="peer">Connection peer which is to be checked</param>
        /// <returns>false</returns>
        internal override bool IsSupportedPeerFormat(string peer)
        {
            // Peer strings are never matched to shared memory, because it has no peer address
            // format here.
            return false;
        }

        /// <summary>
        /// Returns an address of multicast receive address for Datalad and Messagebus.
        /// </summary>
        /// <param name="domainId">The domain identifier.</param>
        /// <param name="multicastGroup">The multicast group.</param>
        /// <returns>Multicast receive address for Datalad and Messagebus as string.</returns>
        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup)
        {
            // Shared memory has no multicast, so the result is an empty string, never null.
            return string.Empty;
        }

        /// <summary>
        /// Any non-null SharedMemoryTransport is equal to any other, whatever its UsedForDiscovery
        /// or MessageSizeMax.
        /// </summary>
        public bool Equals(SharedMemoryTransport other) => other != null;

        public override bool Equals(object obj)
        {
            // Reference identity short-circuits; otherwise equality depends only on the type
            // matching.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return Equals(obj as SharedMemoryTransport);
        }

        /// <summary>
        /// This is a constant, (17 * 23) + 1 = 392. It matches Equals, which treats all instances
        /// as equal.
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
