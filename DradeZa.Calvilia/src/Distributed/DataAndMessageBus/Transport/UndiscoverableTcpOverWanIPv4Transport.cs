namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport {
    using Base.ExceptionHandling.Interface;
    using Base.Logging.Interface;
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using Renlarex.Dds.Core.Policy;
    using Renlarex.Dds.Domain;

    /// <summary>
    /// Configures DDS to use TCP transport over internet (LAN supported for debug purposes)
    ///
    /// As TCP is far more complex than UDP, there are certain limitations. First, messges can only be received by the process that has requested the data to avoid having several listeners.
    /// https://community.renlarex.com/static/documentation/connext-dds/6.1.1/doc/manuals/connext_dds_professional/users_manual/html_files/RENLAREX_ConnextDDS_CoreLibraries_UsersManual/Content/UsersManual/Peer_To_Peer_TCP_On_The_WAN_And_Behind_Firewalls.htm#5.11.1.1_Important_Issues_for_Multi-Subn
    ///
    /// Second, discovery is very complicated when using TCP across a WAN connection.
    /// Therefore, discovery will not be possible.
    /// In order to allow for brokers to send data and receive their own data, the loopback interface must be enabled, too.
    /// https://community.renlarex.com/static/documentation/connext-dds/6.1.1/doc/manuals/connext_dds_professional/users_manual/html_files/RENLAREX_ConnextDDS_CoreLibraries_UsersManual/Content/UsersManual/The_Loopback_Interface.htm#Using_the_Loopback_Interface
    /// </summary>
    public sealed class UndiscoverableTcpOverWanIPv4Transport : TransportSettingsBase, IEquatable<UndiscoverableTcpOverWanIPv4Transport> {
        public override bool UsedForDiscovery { get; }

        public override int MessageSizeMax { get; }

        public override string TransportPrefix { get; }


        /// <summary>
        /// Initializes a new TCP transport instance
        /// </summary>
        public UndiscoverableTcpOverWanIPv4Transport() : this(false) { }

        /// <summary>
        /// Initializes a new TCP transport instance
        /// </summary>
        /// <param name="useForDiscovery">Specifies whether or not peers can be established using this transport</param>
        /// <param name="messageSizeMax">Gets the maximum size of a message that can be sent via Tcp</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UndiscoverableTcpOverWanIPv4Transport(bool useForDiscovery, int messageSizeMax = 1400) {
            // The parameterless constructor passes false, so by default no peer entry is added for
            // this transport.
            this.UsedForDiscovery = useForDiscovery;
            this.MessageSizeMax = messageSizeMax;
            TransportPrefix = "tcpv4_wan";
        }

        /// <inheritdoc />
        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger) {
            // add all peers to list if defined
            if (UsedForDiscovery) {
                // Peer entry is added once only when no peer with the "tcpv4_wan" prefix exists
                // yet.
                if (!peersList.Any(p => p.StartsWith(TransportPrefix, StringComparison.OrdinalIgnoreCase))) {
                    peersList.Add($"{TransportPrefix}://");
                }
            }

            // adjust max transport size
            var messageSizeMismatch = MessageSizeMax != TransportMessageSizeMaxDefault;
            if (messageSizeMismatch) {
                var strMessageSizeMax = MessageSizeMax.ToString(CultureInfo.InvariantCulture);
                participantQos = participantQos.WithProperty(es => {
                    AddProperty(es, "dds.transport.TCP.builtin.message_size_max", strMessageSizeMax);
                });
                logger?.Info($"Setting property {TransportPrefix} message_size_max = '{strMessageSizeMax}'");
            }

            return participantQos;
        }

        /// <inheritdoc />
        internal override DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList) {
            participantQos = participantQos.WithProperty(es => {
                es.Remove("dds.transport.TCP.builtin.message_size_max");
            });
            return participantQos;
        }

        /// <inheritdoc />
        internal override bool IsSupportedPeerFormat(string peer) => peer.StartsWith(TransportPrefix + "://", StringComparison.InvariantCultureIgnoreCase);

        /// <summary>
        /// Always throws, so subscribers with multicast subscriptions cannot be configured over
        /// this transport.
        /// </summary>
        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup) {
            throw new InvalidOperationException("TCP can never receive multicast messages.");
        }

        public bool Equals(UndiscoverableTcpOverWanIPv4Transport other) {
            if (other == null) {
                return false;
            }

            return UsedForDiscovery.Equals(other.UsedForDiscovery) && MessageSizeMax.Equals(other.MessageSizeMax);
        }

        public override bool Equals(object obj) {
            return Equals(obj as UndiscoverableTcpOverWanIPv4Transport);
        }

        /// <summary>
        /// Hashes the same two fields that Equals compares.
        /// </summary>
        public override int GetHashCode() {
            unchecked {
                var hashCode = UsedForDiscovery.GetHashCode();
                hashCode = (hashCode * 397) ^ MessageSizeMax.GetHashCode();
                return hashCode;
            }
        }
    }
}
