/*
 * Describes a TCP-over-WAN transport under the alias "utcpwan" and writes its entries into, or
 * removes them from, a DomainParticipantQos. SetTransportSettings applies the common TCP
 * properties, writes the message size property unless the QoS already holds a different one, and
 * adds or removes the alias in discovery's enabled transports. UnsetTransportSettings reverses
 * these steps. It removes the size property only when SetTransportSettings on the same instance
 * did not find one already present, so the two calls share that recorded flag. Peer strings are
 * accepted only by discovery-enabled instances, and equality compares the discovery flag and the
 * current message size.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using Renlarex.Dds.Domain;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Base.Utility.Extension;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    /// <summary>
    /// Suppression keeps parameter names matching the RENLAREX transport settings types this class sits
    /// beside.
    /// </summary>
    [SuppressMessage("Maintainability", "CA1725", Justification = "Naming convension forced by RENLAREX's transport settings such as UdpTransport or SharedMemoryTransport.")]
    public sealed class UndiscoverableTcpOverWanIPv4Transport : TransportSettingsBase, IEquatable<UndiscoverableTcpOverWanIPv4Transport>
    {
        private const int DEFAULT_MESSAGE_SIZE_MAX = 1400;
        private const string MESSAGE_SIZE_MAX_PROPERTY_NAME = "dds.transport.TCPv4.utcpwan.parent.message_size_max";
        private const string NDDS_TRANSPORT_CLASSID = "NDDS_TRANSPORT_CLASSID_TCPV4_WAN";

        private const string UNDISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS = "utcpwan";

        private static readonly Regex _transportPeerDescriptorExpression =
            new Regex("^(\\d+@)?" + UNDISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS + "://(?<address>.+):[0-9]+$");

        private int _messageSizeMax;
        /// <summary>
        /// Set by SetTransportSettings when the QoS already contains the size property.
        /// UnsetTransportSettings reads it so that it never removes a property it did not add.
        /// </summary>
        private bool _externalQoSMessageSizeMax;

        public override bool UsedForDiscovery { get; }
        public override int MessageSizeMax => _messageSizeMax;
        public override string TransportPrefix => UNDISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS;

        public UndiscoverableTcpOverWanIPv4Transport()
            : this(true, DEFAULT_MESSAGE_SIZE_MAX)
        {
        }

        public UndiscoverableTcpOverWanIPv4Transport(bool useForDiscovery, int messageSizeMax = DEFAULT_MESSAGE_SIZE_MAX)
        {
            UsedForDiscovery = useForDiscovery;
            _messageSizeMax = messageSizeMax;
        }

        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger)
        {
            participantQos = TcpTransportHelper.SetCommonTcpProperties(participantQos, NDDS_TRANSPORT_CLASSID,
                UNDISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS, 0);
            // Invariant culture keeps the text comparable with the stored QoS value whatever the
            // current locale is.
            string strMessageSizeMax = MessageSizeMax.ToString(CultureInfo.InvariantCulture);

            _externalQoSMessageSizeMax = participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME);
            // With the default 1400 and an existing value of "9000", this branch runs: a warning
            // is logged, 9000 is adopted, and the QoS is left as it was. An existing "1400" skips
            // this branch and is rewritten with the same value, but the external flag stays true.
            if (_externalQoSMessageSizeMax
                && participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME].Value != strMessageSizeMax)
            {
                var externalQoSMessageSizeMax = participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME];
                logger.StdkFrameworkLoggingApplicationHandler.Warn(
                    "External QoS already set UDPv4 WAN message size max to {0}, different to new value {1}. Ignoring new value.",
                    externalQoSMessageSizeMax.Value, strMessageSizeMax);
                // If the external value does not parse, only the first warning is logged, and
                // MessageSizeMax keeps the constructor value. On success, the new size also
                // changes what Equals compares.
                if (int.TryParse(externalQoSMessageSizeMax.Value, out int messageSizeMax))
                {
                    logger.StdkFrameworkLoggingApplicationHandler.Warn(
                        "Updating message size max for UDPv4 WAN as requested by external QoS");
                    _messageSizeMax = messageSizeMax;
                }
            }
            else
            {
                var property = participantQos.Property.With(p =>
                {
                    p[MESSAGE_SIZE_MAX_PROPERTY_NAME] = strMessageSizeMax;
                });
                participantQos = participantQos.WithProperty(property);
            }

            var discovery = participantQos.Discovery;
            // A non-discovery instance actively removes the alias, so a previously enabled
            // "utcpwan" entry does not stay in the discovery list.
            if (UsedForDiscovery)
            {
                discovery = discovery.With(d =>
                {
                    d.EnabledTransports.EnsureContains(UNDISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS);
                });
            }
            else
            {
                discovery = discovery.With(d =>
                {
                    d.EnabledTransports.Remove(UNDISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS);
                });
            }

            return participantQos.WithDiscovery(discovery);
        }

        internal override DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList)
        {
            participantQos = TcpTransportHelper.RemoveCommonTcpProperties(participantQos, UNDISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS);

            // If SetTransportSettings never ran on this instance, the flag is false, so any size
            // property present is removed.
            if (!_externalQoSMessageSizeMax && participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME))
            {
                var property = participantQos.Property.With(b =>
                {
                    b.Remove(MESSAGE_SIZE_MAX_PROPERTY_NAME);
                });
                participantQos = participantQos.WithProperty(property);
            }

            // The alias is removed from discovery regardless of UsedForDiscovery.
            var discovery = participantQos.Discovery.With(d =>
            {
                d.EnabledTransports.Remove(UNDISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS);
            });

            return participantQos.WithDiscovery(discovery);
        }

        internal override bool IsSupportedPeerFormat(string peer)
        {
            // A transport not used for discovery claims no peer format at all.
            if (!UsedForDiscovery)
            {
                return false;
            }

            var matches = _transportPeerDescriptorExpression.Match(peer);
            if (!matches.Success)
            {
                return false;
            }

            // The captured host is classified; only IPv4 and DNS names pass, so IPv6 and
            // unrecognised hosts are rejected.
            var matchResult = Uri.CheckHostName(matches.Groups["address"].Value);

            return matchResult == UriHostNameType.IPv4 || matchResult == UriHostNameType.Dns;
        }

        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup)
        {
            // This transport supplies no multicast receive address; both arguments are ignored.
            return null;
        }

#region IEquatable members
        public bool Equals(UndiscoverableTcpOverWanIPv4Transport other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // MessageSizeMax is the current value, which SetTransportSettings may have replaced
            // with an external QoS value.
            return UsedForDiscovery == other.UsedForDiscovery
                && MessageSizeMax == other.MessageSizeMax;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is UndiscoverableTcpOverWanIPv4Transport other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Only the discovery flag is hashed. Instances that differ only in message size
            // therefore share a hash, which still agrees with Equals, and the hash stays stable
            // when SetTransportSettings changes the size.
            return UsedForDiscovery.GetHashCode();
        }
#endregion
    }
}
