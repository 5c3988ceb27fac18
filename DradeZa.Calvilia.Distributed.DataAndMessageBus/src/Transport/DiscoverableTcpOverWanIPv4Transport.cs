using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Renlarex.Dds.Domain;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Base.Utility.Extension;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    /// <summary>
    /// IPv4 based discoverable TCP over WAN transport.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    public sealed class DiscoverableTcpOverWanIPv4Transport : TransportSettingsBase, IEquatable<DiscoverableTcpOverWanIPv4Transport>
    {
        /// <summary>
        /// One of the few parameters really fixed by Connext DDS as default.
        /// </summary>
        private const int DEFAULT_BINDING_PORT = 7400;
        /// <summary>
        /// Ensures stability even on WAN networks with a MTU of 1500
        /// </summary>
        private const int DEFAULT_MESSAGE_SIZE_MAX = 1400;
        /// <summary>
        /// The property name embeds the "dtcpwan" alias and must change along with it.
        /// </summary>
        private const string MESSAGE_SIZE_MAX_PROPERTY_NAME = "dds.transport.TCPv4.dtcpwan.parent.message_size_max";

        private const string DDS_TRANSPORT_TCPV4_PUBLIC_ADDRESS = "dds.transport.TCPv4.{0}.public_address";

        private const string NDDS_TRANSPORT_CLASSID = "NDDS_TRANSPORT_CLASSID_TCPV4_WAN";
        /// <summary>
        /// The alias serves as a segment of the property names, as the discovery transport name and
        /// as the peer scheme, so all three must stay in step.
        /// </summary>
        private const string DISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS = "dtcpwan";

        private int _messageSizeMax;

        private bool _externalQoSMessageSizeMax;

        static readonly Regex _transportPeerDescriptorExpression = new Regex(@"^(\d+@)?dtcpwan://(?<address>.+):[0-9]+$");

        /// <summary>
        /// Gets a public address other than 0.0.0.0 or for 
        /// this transport to be accessible by other distributed applications on WAN
        /// or VPN networks.
        /// </summary>
        public IPAddress PublicAddress { get; }

        /// <summary>
        /// Indicates whether this transport is used by the discovery protocol.
        /// </summary>
        public override bool UsedForDiscovery { get; }

        /// <summary>
        /// Listening port on this host (Max. 65535).
        /// </summary>
        [CLSCompliant(false)]
        public ushort BindingPort { get; }

        /// <summary>
        /// Gets maximum packet-size in bytes for this transport.
        /// </summary>
        public override int MessageSizeMax => _messageSizeMax;

        /// <summary>
        /// Public (e.g. Internet-visible) port for this transport that might have been forwarded to the bindingPort or
        /// equals the bindingPort when no NAT is present.
        ///
        /// Allowed range from 1024 to 65535
        /// </summary>
        [CLSCompliant(false)]
        public ushort PublicPort { get; }

        /// <inheritdoc />
        public override string TransportPrefix => DISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS;

        /// <summary>
        /// Creates a new transport for discovery on WAN networks (for NAT).
        /// </summary>
        /// <param name="publicAddress">The public IP address of this transport. May not be 0.0.0.0.</param>
        /// <param name="publicPort">The public (forwarded) port of this transport.</param>
        [CLSCompliant(false)]
        public DiscoverableTcpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort) : this(publicAddress, publicPort, false, DEFAULT_BINDING_PORT, DEFAULT_MESSAGE_SIZE_MAX)
        {
        }

        /// <summary>
        /// Creates a new transport for discovery on WAN networks (for NAT).
        /// </summary>
        /// <param name="publicAddress">The public IP address of this transport. May not be 0.0.0.0.</param>
        /// <param name="publicPort">The public (forwarded) port of this transport.</param>
        /// <param name="bindingPort">The internal used port that was forwarded to the public port.</param>
        [CLSCompliant(false)]
        public DiscoverableTcpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort, ushort bindingPort) : this(publicAddress, publicPort, false, bindingPort, DEFAULT_MESSAGE_SIZE_MAX)
        {
        }

        /// <summary>
        /// Creates a new transport for discovery on WAN networks (for NAT).
        /// </summary>
        /// <param name="publicAddress">The public IP address of this transport. May not be 0.0.0.0.</param>
        /// <param name="publicPort">The public (forwarded) port of this transport.</param>
        /// <param name="useForDiscovery">True, if transport is used by discovery protocol.</param>
        /// <param name="bindingPort">The internal used port that was forwarded to the public port.</param>
        /// <param name="messageSizeMax">The maximum message size in bytes.</param>
        [CLSCompliant(false)]
        public DiscoverableTcpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort, bool useForDiscovery, ushort bindingPort = DEFAULT_BINDING_PORT, int messageSizeMax = DEFAULT_MESSAGE_SIZE_MAX)
        {
            // The ports are checked before the null check on the address, so a bad port is
            // reported even when the address is also null. Ports below 1024 are rejected.
            Guard.ArgumentNotLowerThan(publicPort, (ushort)1024, nameof(publicPort));
            Guard.ArgumentNotLowerThan(bindingPort, (ushort)1024, nameof(bindingPort));
            Guard.ArgumentNotNull(publicAddress, nameof(publicAddress));

            // Only IPv4 addresses are accepted, because the transport class and the public address
            // property are TCPv4 specific.
            if(publicAddress.AddressFamily != AddressFamily.InterNetwork)
            {
                throw new ArgumentException("The provided public address must be an IPv4 address.", nameof(publicAddress));
            }

            PublicPort = publicPort;
            BindingPort = bindingPort;
            UsedForDiscovery = useForDiscovery;
            PublicAddress = publicAddress;
            // Stored as given. SetTransportSettings may later replace it with a value from
            // external QoS.
            _messageSizeMax = messageSizeMax;
        }

        /// <inheritdoc />
        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger)
        {
            // The common TCP properties are applied first. The public address and message size are
            // then added on top of the QoS this call returns.
            participantQos = TcpTransportHelper.SetCommonTcpProperties(participantQos, NDDS_TRANSPORT_CLASSID, DISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS, BindingPort);

            // With the alias filled in, this is "dds.transport.TCPv4.dtcpwan.public_address".
            string addressPropertyName = string.Format(CultureInfo.InvariantCulture, DDS_TRANSPORT_TCPV4_PUBLIC_ADDRESS, DISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS);
            string propertyValue = FormattableString.Invariant($"{PublicAddress}:{PublicPort}");
            Renlarex.Dds.Core.Policy.Property externalQProperties = participantQos.Property.With(p => p[addressPropertyName] = propertyValue);

            string strMessageSizeMax = MessageSizeMax.ToString(CultureInfo.InvariantCulture);

            // Records whether the size property was already present before this transport wrote
            // it. UnsetTransportSettings reads the flag so that it removes only a value this
            // transport added. The flag is overwritten on every call.
            _externalQoSMessageSizeMax = externalQProperties.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME);
            if (_externalQoSMessageSizeMax)
            {
                if (externalQProperties.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME].Value != strMessageSizeMax)
                {
                    var p = externalQProperties.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME];
                    logger.CalviliaFrameworkLoggingApplicationHandler.Warn("External QoS already set UDPv4 WAN message size max to {0}, different to new value {1}. Ignoring new value.",p.Value, strMessageSizeMax);
                    // When the existing value parses as an int, MessageSizeMax adopts it, which
                    // changes what Equals compares. An unparsable value leaves the constructor
                    // value in place even though the QoS keeps the external string.
                    if(int.TryParse(p.Value, out int qosMax))
                    {
                        logger.CalviliaFrameworkLoggingApplicationHandler.Warn("Updating message size max for UDPv4 WAN as requested by external QoS");
                        _messageSizeMax = qosMax;
                    }
                }
            }
            else
            {
                externalQProperties = externalQProperties.With(p => p[MESSAGE_SIZE_MAX_PROPERTY_NAME] = strMessageSizeMax);
            }

            Renlarex.Dds.Core.Policy.Discovery discovery = participantQos.Discovery;

            if(UsedForDiscovery)
            {
                // EnsureContains keeps the alias from being listed twice when settings are applied
                // repeatedly.
                discovery = discovery.With(d => d.EnabledTransports.EnsureContains(DISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS));
            }
            else
            {
                discovery = discovery.With(d => d.EnabledTransports.Remove(DISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS));
            }

            participantQos = participantQos.WithProperty(externalQProperties).WithDiscovery(discovery);

            return participantQos;
        }

        /// <inheritdoc />
        internal override DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList)
        {
            participantQos = TcpTransportHelper.RemoveCommonTcpProperties(participantQos, DISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS);

            string addressPropertyName = string.Format(CultureInfo.InvariantCulture, DDS_TRANSPORT_TCPV4_PUBLIC_ADDRESS, DISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS);
            Renlarex.Dds.Core.Policy.Property externalQProperties = participantQos.Property.With(p => p.Remove(addressPropertyName));

            // Removes the size property only when this transport added it. An externally
            // configured value is left in the QoS.
            if(!_externalQoSMessageSizeMax && participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME))
            {
                externalQProperties = externalQProperties.With(b => b.Remove(MESSAGE_SIZE_MAX_PROPERTY_NAME));
                participantQos = participantQos.WithProperty(externalQProperties);
            }

            // The alias is removed from discovery whether or not UsedForDiscovery is set, so
            // unsetting works for either configuration.
            Renlarex.Dds.Core.Policy.Discovery discovery = participantQos.Discovery.With(d => d.EnabledTransports.Remove(DISCOVERABLE_TCP_WAN_TRANSPORT_ALIAS));
            participantQos = participantQos.WithProperty(externalQProperties).WithDiscovery(discovery);

            return participantQos;
        }

        /// <inheritdoc />
        internal override bool IsSupportedPeerFormat(string peer)
        {
            // A transport not used for discovery never claims a peer, even one with a matching
            // dtcpwan descriptor.
            if (!UsedForDiscovery)
            {
                return false;
            }

            var match = _transportPeerDescriptorExpression.Match(peer);

            if (!match.Success)
            {
                return false;
            }

            // Only IPv4 literals and DNS names pass. IPv6 literals and anything else
            // Uri.CheckHostName rejects do not match this transport.
            UriHostNameType hostNameType = Uri.CheckHostName(match.Groups["address"].Value);
            return hostNameType == UriHostNameType.IPv4 || hostNameType == UriHostNameType.Dns;
        }

        /// <inheritdoc />
        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup)
        {
            // This TCP transport has no multicast receive address.
            return null;
        }

        /// <inheritdoc />
        public bool Equals(DiscoverableTcpOverWanIPv4Transport other)
        {
            if(other == null)
            {
                return false;
            }
            if(ReferenceEquals(this, other))
            {
                return true;
            }

            return (Equals(PublicAddress, other.PublicAddress) &&
                    UsedForDiscovery == other.UsedForDiscovery &&
                    BindingPort == other.BindingPort &&
                    PublicPort == other.PublicPort &&
                    MessageSizeMax == other.MessageSizeMax);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if(obj == null)
            {
                return false;
            }
            if(ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is DiscoverableTcpOverWanIPv4Transport other && Equals(other);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // MessageSizeMax is left out because SetTransportSettings can change it after
            // construction. This keeps the hash stable, and equal instances still hash equally.
            return HashCode.Combine(PublicAddress, UsedForDiscovery, BindingPort, PublicPort);
        }
    }
}
