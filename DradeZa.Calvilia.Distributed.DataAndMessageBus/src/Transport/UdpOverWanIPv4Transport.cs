using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Base.Utility.Extension;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    /// <summary>
    /// This class allows to define an UDP transport connector based on public IPv4 addresses.
    /// </summary>
    public sealed class UdpOverWanIPv4Transport : TransportSettingsBase, IEquatable<UdpOverWanIPv4Transport>
    {
        #region private static fields

        private const int DEFAULT_BINDING_PORT = 7400;
        private const int DEFAULT_MESSAGE_SIZE_MAX = 1400;

        #endregion

        #region private readonly fields

        private static readonly Regex _transportPeerDescriptorExpression = new("^(\\d+@)?((builtin.udpv4_wan|udpv4_wan)://)?(?<address>.+):[0-9]+$");

        #endregion


        #region private static fields

        private const string MESSAGE_SIZE_MAX_PROPERTY_NAME = "dds.transport.UDPv4_WAN.builtin.parent.message_size_max";

        private const string DDS_TRANSPORT_UDP_WAN_IPV4_PUBLIC_ADDRESS = "dds.transport.UDPv4_WAN.builtin.public_address";
        private const string DDS_TRANSPORT_UDP_WAN_IPV4_COMM_PORTS = "dds.transport.UDPv4_WAN.builtin.comm_ports";
        private const string DDS_TRANSPORT_UDP_WAN_TRANSPORT_ALIAS = "builtin.udpv4_wan";

        #endregion

        #region private fields

        private int _messageSizeMax;
        private bool _externalQoSMessageSizeMax;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="UdpOverWanIPv4Transport"/> class.
        /// </summary>
        /// <param name="publicAddress">The public source IP address for this transport connector.</param>
        /// <param name="publicPort">The public source port for this transport connector.</param>
        [CLSCompliant(false)]
        public UdpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort)
            : this(publicAddress, publicPort, false, DEFAULT_BINDING_PORT)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UdpOverWanIPv4Transport"/> class.
        /// </summary>
        /// <param name="publicAddress">The public source IP address for this transport connector.</param>
        /// <param name="publicPort">The public source port for this transport connector.</param>
        /// <param name="bindingPort">The local source port for this transport connector. Must be >= 1024.</param>
        [CLSCompliant(false)]
        public UdpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort, ushort bindingPort)
            : this(publicAddress, publicPort, false, bindingPort)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UdpOverWanIPv4Transport"/> class.
        /// </summary>
        /// <param name="publicAddress">The public source IP address for this transport connector.</param>
        /// <param name="publicPort">The public source port for this transport connector.</param>
        /// <param name="useForDiscovery">Gets or sets a value indicating whether to use instance for auto discovery.</param>
        /// <param name="bindingPort">The local source port for this transport connector. Must be >= 1024.</param>
        /// <param name="messageSizeMax">The maximum size of a locally sent message.</param>
        [CLSCompliant(false)]
        public UdpOverWanIPv4Transport(IPAddress publicAddress, ushort publicPort, bool useForDiscovery, ushort bindingPort = DEFAULT_BINDING_PORT, int messageSizeMax = DEFAULT_MESSAGE_SIZE_MAX)
        {
            // Both ports must be at least 1024; the address must be non-null IPv4, so IPv6 throws
            // ArgumentException.
            Guard.ArgumentNotLowerThan(publicPort, (ushort)1024, nameof(publicPort));
            Guard.ArgumentNotLowerThan(bindingPort, (ushort)1024, nameof(bindingPort));
            Guard.ArgumentNotNull(publicAddress, nameof(publicAddress));

            if (publicAddress.AddressFamily != AddressFamily.InterNetwork)
            {
                throw new ArgumentException(
                    "The provided public address must be an IPv4 address.",
                    nameof(publicAddress)
                );
            }

            this.PublicPort = publicPort;
            this.BindingPort = bindingPort;

            this.UsedForDiscovery = useForDiscovery;

            this.PublicAddress = publicAddress;

            this._messageSizeMax = messageSizeMax;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets the public address.
        /// </summary>
        public IPAddress PublicAddress { get; }

        /// <inheritdoc />
        public override bool UsedForDiscovery { get; }

        /// <summary>
        /// Gets the binding port.
        /// </summary>
        [CLSCompliant(false)]
        public ushort BindingPort { get; }

        /// <summary>
        /// Gets the public port.
        /// </summary>
        [CLSCompliant(false)]
        public ushort PublicPort { get; }

        /// <inheritdoc />
        public override int MessageSizeMax => this._messageSizeMax;

        /// <inheritdoc />
        public override string TransportPrefix => DDS_TRANSPORT_UDP_WAN_TRANSPORT_ALIAS;

        #endregion

        #region internal methods

        /// <inheritdoc />
        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger)
        {
            // Add builtin udpv4 WAN transport
            var transportMask = participantQos.TransportBuiltin.Mask;
            transportMask |= TransportBuiltinMask.Udpv4Wan;
            // Built from the current builtin QoS, so other builtin settings of the participant are kept.
            var newTransportBuiltin = participantQos.TransportBuiltin
                .With(b => b.Mask = transportMask);
            participantQos = participantQos.WithTransportBuiltin(newTransportBuiltin);

            var discoveryQos = participantQos.Discovery
                .With(b => b.EnabledTransports.EnsureContains(DDS_TRANSPORT_UDP_WAN_TRANSPORT_ALIAS));

            // Produces e.g. { "default": { "host": 7400, "public": 7500 } } for binding port 7400
            // and public port 7500.
            var commPorts = $@"{{ ""default"": {{ ""host"": {this.BindingPort}, ""public"": {this.PublicPort} }} }}";

            // Address and ports overwrite any external values and are never removed by Unset.
            participantQos = participantQos.WithProperty(
                participantQos.Property
                    .With(p => p[DDS_TRANSPORT_UDP_WAN_IPV4_PUBLIC_ADDRESS] = this.PublicAddress.ToString()) // Define public ipv4 address (public internet address)
                    .With(p => p[DDS_TRANSPORT_UDP_WAN_IPV4_COMM_PORTS] = commPorts)
            );

            string strMessageSizeMax = this.MessageSizeMax.ToString(CultureInfo.InvariantCulture);
            this._externalQoSMessageSizeMax = participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME);
            if (this._externalQoSMessageSizeMax && participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME].Value != strMessageSizeMax)
            {
                var messageSizeMaxProp = participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME];
                logger.CalviliaFrameworkLoggingApplicationHandler.Warn(
                    "External QoS already set UDPv4 WAN message size max to {0}, different to new value {1}. Ignoring new value.",
                    messageSizeMaxProp.Value,
                    strMessageSizeMax
                );
                // The external size replaces the field when it parses; otherwise the constructor
                // value stays while the external string remains in the QoS.
                if (int.TryParse(messageSizeMaxProp.Value, out int mms))
                {
                    logger.CalviliaFrameworkLoggingApplicationHandler.Warn(
                        "Updating message size max for UDPv4 WAN as requested by external QoS"
                    );
                    this._messageSizeMax = mms;
                }
            }
            else
            {
                participantQos = participantQos.WithProperty(
                    participantQos.Property.With(p => p[MESSAGE_SIZE_MAX_PROPERTY_NAME] = strMessageSizeMax)
                );
            }

            return participantQos.WithDiscovery(discoveryQos);
        }

        /// <inheritdoc />
        internal override DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList)
        {
            var transportMask = participantQos.TransportBuiltin.Mask;
            transportMask &= ~TransportBuiltinMask.Udpv4Wan;
            var newTransportBuiltin = participantQos.TransportBuiltin
                .With(b => b.Mask = transportMask);
            participantQos = participantQos.WithTransportBuiltin(newTransportBuiltin);

            // The flag is from the last SetTransportSettings call; false removes the property even
            // if it was set outside.
            if (!this._externalQoSMessageSizeMax && participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME))
            {
                participantQos = participantQos.WithProperty(participantQos.Property.With(b => b.Remove(MESSAGE_SIZE_MAX_PROPERTY_NAME)));
            }

            var discoveryQos = participantQos.Discovery
                .With(b => b.EnabledTransports.Remove(DDS_TRANSPORT_UDP_WAN_TRANSPORT_ALIAS));
            return participantQos.WithDiscovery(discoveryQos);
        }

        /// <inheritdoc />
        internal override bool IsSupportedPeerFormat(string peer)
        {
            if (!this.UsedForDiscovery) //participant can't discover peers through WAN
            {
                return false;
            }
            var match = _transportPeerDescriptorExpression.Match(peer);

            if (!match.Success)
            {
                return false;
            }

            var ip = match.Groups["address"].Value;
            var hostNameType = Uri.CheckHostName(ip);
            // Dns is accepted too, so host names with a port pass as well.
            return hostNameType == UriHostNameType.IPv4 || hostNameType == UriHostNameType.Dns;
        }

        /// <inheritdoc />
        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup)
        {
            // This transport never supplies a multicast receive address.
            return null;
        }

        #endregion

        #region object member overrides

        /// <inheritdoc />
        public bool Equals(UdpOverWanIPv4Transport? other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality includes MessageSizeMax, which SetTransportSettings can change, while the
            // hash leaves it out.
            return Equals(this.PublicAddress, other.PublicAddress) && this.UsedForDiscovery == other.UsedForDiscovery && this.BindingPort == other.BindingPort && this.PublicPort == other.PublicPort && this.MessageSizeMax == other.MessageSizeMax;
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is UdpOverWanIPv4Transport && this.Equals((UdpOverWanIPv4Transport)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            return HashCode.Combine(this.PublicAddress, this.UsedForDiscovery, this.BindingPort, this.PublicPort);
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }

        #endregion
    }
}
