/*
 * Describes a UDP-over-IPv6 transport and writes it into a DDS participant QoS, which is passed in
 * and returned as a new value at each step. SetTransportSettings turns on the Udpv6 builtin mask
 * bit and writes the multicast-enabled, multicast TTL and message-size properties. Where the
 * incoming QoS already holds one of these with a different value, that value is kept and copied
 * back into this instance. It then adds or removes the discovery locators in both the QoS and the
 * caller's peers list. The _externalQoS* flags recorded during SetTransportSettings let a later
 * UnsetTransportSettings remove only properties this instance wrote, so Set must run before Unset.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Base.Utility.Extension;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    /// <summary>
    /// This class allows to define an UDP transport connector based on IPv6 addresses. This connector can be used
    /// on initial publisher/subscriber creation by passing it into AddUdpV6Transport method of DataAndMessageBusConfigurator
    /// class. Furthermore, local IP addresses must be defined to use that connector.
    /// </summary>
    public sealed class UdpOverIPv6Transport : TransportSettingsBase, IEquatable<UdpOverIPv6Transport>
    {
        #region private static fields

        private const string DEFAULT_UDPV6_MULTICAST = "ff12:ff73:7464:6b00::";
        /// <summary>
        /// Formatted by GetMulticastReceiveAddress with the domain id and multicastGroup + 2 in
        /// lowercase hex; for example, domain 10 and group 1 give the two fields "a" and "3", which
        /// yields "ff12:ff73:7464:6b75:a3::".
        /// </summary>
        private const string UDPV6_USER_MULTICAST_FORMAT = "ff12:ff73:7464:6b75:{0:x}{1:x}::";
        private const string LOCATOR_PREFIX = "builtin.udpv6://";
        private const string DEFAULT_MULTICAST_DISCOVERY_LOCATOR = LOCATOR_PREFIX + DEFAULT_UDPV6_MULTICAST;
        private const string DEFAULT_UNICAST_DISCOVERY_LOCATOR = LOCATOR_PREFIX + "::1";
        private const string MULTICAST_ENABLED_PROPERTY_NAME = "dds.transport.UDPv6.builtin.multicast_enabled";
        private const string MULTICAST_TTL_PROPERTY_NAME = "dds.transport.UDPv6.builtin.multicast_ttl";
        private const string MESSAGE_SIZE_MAX_PROPERTY_NAME = "dds.transport.UDPv6.builtin.parent.message_size_max";
        private const int DEFAULT_MULTICAST_TTL = 2;
        private const int DEFAULT_MESSAGE_SIZE_MAX = 1400;

        #endregion

        #region private readonly fields

        private static readonly Regex _transportLocatorsExpression = new("^(\\d+@)?((builtin.udpv6|udpv6)://)?(?<address>.+)");

        #endregion

        #region private fields

        /// <summary>
        /// Mutable because SetTransportSettings replaces it with a value taken from the incoming
        /// QoS, which also changes MessageSizeMax and the result of Equals.
        /// </summary>
        private int _messageSizeMax;
        /// <summary>
        /// Each flag is set in SetTransportSettings and is true when the property already existed
        /// before this instance wrote anything. UnsetTransportSettings then leaves that property in
        /// place.
        /// </summary>
        private bool _externalQoSMulticast;
        private bool _externalQoSMulticastTtl;
        private bool _externalQoSMessageSizeMax;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="UdpOverIPv6Transport"/> class.
        /// </summary>
        /// <param name="hasMulticastSupport">Is multicast support available.</param>
        /// <param name="useForDiscovery">Gets or sets a value indicating whether to use instance for auto discovery.</param>
        /// <param name="multicastTtl">Multicast time to leave <see cref="MulticastTtl"/></param>
        public UdpOverIPv6Transport(
            bool hasMulticastSupport,
            bool useForDiscovery,
            int multicastTtl = DEFAULT_MULTICAST_TTL,
            int messageSizeMax = DEFAULT_MESSAGE_SIZE_MAX
        )
        {
            // Only the TTL is range-checked (it must be at least 1); messageSizeMax is stored
            // without any check.
            Guard.ArgumentNotLowerThan(multicastTtl, 1, nameof(multicastTtl));

            this.HasMulticastSupport = hasMulticastSupport;

            this.UsedForDiscovery = useForDiscovery;

            this.MulticastTtl = multicastTtl;
            this._messageSizeMax = messageSizeMax;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UdpOverIPv6Transport"/> class with default configuration.
        /// </summary>
        /// <remarks>
        /// Multicast support is enabled.
        /// Not used for discovery.
        /// Multicast TTL is set to 2.
        /// </remarks>
        public UdpOverIPv6Transport()
            : this(true, false, DEFAULT_MULTICAST_TTL, DEFAULT_MESSAGE_SIZE_MAX)
        {
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets a value indicating whether multicast support is used.
        /// </summary>
        public bool HasMulticastSupport { get; private set; }

        /// <summary>
        /// Gets the value of the IP multicast time to live container.
        /// </summary>
        public int MulticastTtl { get; private set; }

        /// <inheritdoc />
        public override int MessageSizeMax => this._messageSizeMax;

        /// <inheritdoc />
        public override bool UsedForDiscovery { get; }

        /// <inheritdoc />
        public override string TransportPrefix => "builtin.udpv6";

        #endregion

        #region internal methods

        /// <inheritdoc />
        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger)
        {
            // Add builtin udpv6 transport
            var transportMask = participantQos.TransportBuiltin.Mask;
            // A bitwise OR adds the IPv6 bit and leaves any other enabled builtin transports as
            // they are.
            transportMask |= TransportBuiltinMask.Udpv6;
            var newTransportBuiltin = participantQos.TransportBuiltin
                .With(b => b.Mask = transportMask);
            // Each With/WithX call returns a new QoS, so the result has to be reassigned or the
            // change is lost.
            participantQos = participantQos.WithTransportBuiltin(newTransportBuiltin);

            // Disable multicast in case the user doesn't have access to it
            string strMulticast = GetDdsBooleanPropertyString(this.HasMulticastSupport);
            // Presence is recorded before this method writes the property, so the flag reflects
            // only the caller's QoS.
            this._externalQoSMulticast = participantQos.Property.Value.ContainsKey(MULTICAST_ENABLED_PROPERTY_NAME);
            // A differing external value wins. When the property is absent, or already holds the
            // same string, the else branch writes this instance's value.
            if (this._externalQoSMulticast && participantQos.Property.Value[MULTICAST_ENABLED_PROPERTY_NAME].Value != strMulticast)
            {
                var multicastProp = participantQos.Property.Value[MULTICAST_ENABLED_PROPERTY_NAME];
                logger.CalviliaFrameworkLoggingApplicationHandler.Warn(
                    "External QoS already set UDPv6 multicast to {0}, different to expected value {1}. Ignoring new value.",
                    multicastProp.Value,
                    strMulticast
                );
                // Only an external "false" changes local state, by turning multicast off. An
                // external "true" when this instance has multicast off leaves HasMulticastSupport
                // false. The later AddDiscoveryProperties call and GetMulticastReceiveAddress read
                // the updated flag.
                if (multicastProp.Value == GetDdsBooleanPropertyString(false))
                {
                    logger.CalviliaFrameworkLoggingApplicationHandler.Warn(
                        "Disabling multicast for UDPv6 as requested by external QoS");
                    this.HasMulticastSupport = false;
                }
            }
            else
            {
                participantQos = participantQos.WithProperty(
                    participantQos.Property.With(p => p[MULTICAST_ENABLED_PROPERTY_NAME] = strMulticast)
                );
            }

            // Invariant culture keeps the digits locale-free, so the string comparison with the
            // stored property value is exact.
            string strMulticastTtl = this.MulticastTtl.ToString(CultureInfo.InvariantCulture);
            this._externalQoSMulticastTtl = participantQos.Property.Value.ContainsKey(MULTICAST_TTL_PROPERTY_NAME);
            if (this._externalQoSMulticastTtl && participantQos.Property.Value[MULTICAST_TTL_PROPERTY_NAME].Value != strMulticastTtl)
            {
                var multicastTtlProp = participantQos.Property.Value[MULTICAST_TTL_PROPERTY_NAME];
                logger.CalviliaFrameworkLoggingApplicationHandler.Warn(
                    "External QoS already set UDPv6 multicast TTL to {0}, different to new value {1}. Ignoring new value.",
                    multicastTtlProp.Value,
                    strMulticastTtl
                );
                // If the external string does not parse, MulticastTtl keeps its own value while
                // the QoS keeps the external string.
                if (int.TryParse(multicastTtlProp.Value, out int mTtl))
                {
                    this.MulticastTtl = mTtl;
                }
            }
            else
            {
                participantQos = participantQos.WithProperty(
                    participantQos.Property.With(p => p[MULTICAST_TTL_PROPERTY_NAME] = strMulticastTtl)
                );
            }

            string strMessageSizeMax = this.MessageSizeMax.ToString(CultureInfo.InvariantCulture);
            this._externalQoSMessageSizeMax = participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME);
            if (this._externalQoSMessageSizeMax && participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME].Value != strMessageSizeMax)
            {
                var messageSizeMaxProp = participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME];
                logger.CalviliaFrameworkLoggingApplicationHandler.Warn(
                    "External QoS already set UDPv6 message size max to {0}, different to new value {1}. Ignoring new value.",
                    messageSizeMaxProp.Value,
                    strMessageSizeMax
                );
                // Same rule as for the TTL: a parsable external value overwrites _messageSizeMax,
                // and an unparsable one leaves it unchanged.
                if (int.TryParse(messageSizeMaxProp.Value, out int mms))
                {
                    logger.CalviliaFrameworkLoggingApplicationHandler.Warn(
                        "Updating message size max for UDPv6 as requested by external QoS"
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

            // Add builtin as possible transport for discovery or not

            // - to allow using it for discovery too -

            if (this.UsedForDiscovery)
            {
                // Discovery edits run last so they see HasMulticastSupport after any external
                // override above.
                participantQos = this.AddDiscoveryProperties(participantQos, peersList);
            }
            else
            {
                // When this transport is not used for discovery, its default locators are removed
                // from the QoS and from the caller's list.
                participantQos = RemoveAllDiscoveryProperties(participantQos, peersList);
            }


            return participantQos;
        }

        /// <inheritdoc />
        internal override DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList)
        {
            var transportMask = participantQos.TransportBuiltin.Mask;
            // Clears only the IPv6 bit and keeps the other transport bits.
            transportMask &= ~TransportBuiltinMask.Udpv6;
            var newTransportBuiltin = participantQos.TransportBuiltin
                .With(b => b.Mask = transportMask);
            participantQos = participantQos.WithTransportBuiltin(newTransportBuiltin);

            // Removes the property only if this instance added it; a value that came from the
            // incoming QoS stays.
            if (!this._externalQoSMulticast && participantQos.Property.Value.ContainsKey(MULTICAST_ENABLED_PROPERTY_NAME))
            {
                participantQos = participantQos.WithProperty(participantQos.Property.With(p => p.Remove(MULTICAST_ENABLED_PROPERTY_NAME)));
            }

            if (!this._externalQoSMulticastTtl && participantQos.Property.Value.ContainsKey(MULTICAST_TTL_PROPERTY_NAME))
            {
                participantQos = participantQos.WithProperty(participantQos.Property.With(b => b.Remove(MULTICAST_TTL_PROPERTY_NAME)));
            }

            if (!this._externalQoSMessageSizeMax && participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME))
            {
                participantQos = participantQos.WithProperty(participantQos.Property.With(b => b.Remove(MESSAGE_SIZE_MAX_PROPERTY_NAME)));
            }

            // Discovery locators are removed whatever the UsedForDiscovery setting, and peersList
            // is edited in place.
            participantQos = RemoveAllDiscoveryProperties(participantQos, peersList);

            return participantQos;
        }

        /// <inheritdoc />
        internal override bool IsSupportedPeerFormat(string peer)
        {
            // A transport not used for discovery accepts no peer strings at all.
            if (!this.UsedForDiscovery) //participant can't discover peers through IPv6
            {
                return false;
            }

            var match = _transportLocatorsExpression.Match(peer);

            if (!match.Success)
            {
                return false;
            }

            var ip = match.Groups["address"].Value;
            var hostNameType = Uri.CheckHostName(ip);
            return hostNameType == UriHostNameType.IPv6 || hostNameType == UriHostNameType.Dns;
        }

        /// <inheritdoc />
        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup)
        {
            // Returns null when multicast is off, including when SetTransportSettings turned it
            // off from the external QoS.
            return this.HasMulticastSupport ? string.Format(CultureInfo.InvariantCulture, UDPV6_USER_MULTICAST_FORMAT, domainId, multicastGroup + 2) : null;
        }

        #endregion


        #region private static methods

        /// <summary>
        /// Removes discovery properties.
        /// </summary>
        /// <param name="participantQos">The QoS.</param>
        /// <param name="peersList">The known peers list.</param>
        /// <returns>The modified QoS.</returns>
        private static DomainParticipantQos RemoveAllDiscoveryProperties(DomainParticipantQos participantQos, ICollection<string> peersList)
        {
            // peersList is the caller's collection and is changed directly, in step with the QoS
            // InitialPeers.
            peersList.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR);
            peersList.Remove(DEFAULT_UNICAST_DISCOVERY_LOCATOR);
            // Removes the "builtin.udpv6" alias from the discovery's enabled transports.
            var discoveryQos = participantQos.Discovery.With(d => d.EnabledTransports.Remove("builtin.udpv6"));

            discoveryQos = discoveryQos.With(d => d.InitialPeers.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR));
            discoveryQos = discoveryQos.With(d => d.InitialPeers.Remove(DEFAULT_UNICAST_DISCOVERY_LOCATOR));

            discoveryQos = discoveryQos.With(d => d.MulticastReceiveAddresses.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR));
            // The discovery changes only reach the participant once they are written back here.
            participantQos = participantQos.WithDiscovery(discoveryQos);
            return participantQos;
        }

        /// <summary>
        /// Always adds the unicast loopback locator. The multicast discovery locator is added when
        /// multicast is supported and removed otherwise, in both peersList and the QoS.
        /// EnsureContains keeps repeated calls from adding duplicates.
        /// </summary>
        private DomainParticipantQos AddDiscoveryProperties(DomainParticipantQos participantQos, ICollection<string> peersList)
        {
            var discoveryQos = participantQos.Discovery.With(d => d.EnabledTransports.EnsureContains("builtin.udpv6"));

            discoveryQos = discoveryQos.With(d => d.InitialPeers.EnsureContains(DEFAULT_UNICAST_DISCOVERY_LOCATOR));

            peersList.EnsureContains(DEFAULT_UNICAST_DISCOVERY_LOCATOR);

            if (this.HasMulticastSupport)
            {
                peersList.EnsureContains(DEFAULT_MULTICAST_DISCOVERY_LOCATOR);

                discoveryQos = discoveryQos.With(d => d.InitialPeers.EnsureContains(DEFAULT_MULTICAST_DISCOVERY_LOCATOR));
                // The multicast locator is also registered as a receive address so discovery
                // traffic sent to that group is received.
                discoveryQos = discoveryQos.With(d => d.MulticastReceiveAddresses.EnsureContains(DEFAULT_MULTICAST_DISCOVERY_LOCATOR));
            }
            else
            {
                peersList.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR);
                discoveryQos = discoveryQos.With(d => d.InitialPeers.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR));
                discoveryQos = discoveryQos.With(d => d.MulticastReceiveAddresses.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR));
            }

            participantQos = participantQos.WithDiscovery(discoveryQos);
            return participantQos;
        }

        #endregion

        #region object member overrides

        /// <inheritdoc />
        public bool Equals(UdpOverIPv6Transport? other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // MulticastTtl and MessageSizeMax can change during SetTransportSettings, so two
            // instances that were equal may stop being equal after one is applied to a QoS.
            return this.HasMulticastSupport == other.HasMulticastSupport &&
                   this.UsedForDiscovery == other.UsedForDiscovery &&
                   this.MulticastTtl == other.MulticastTtl &&
                   this.MessageSizeMax == other.MessageSizeMax;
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

            // The type test also rejects other TransportSettingsBase subclasses that have matching
            // values.
            return obj is UdpOverIPv6Transport && this.Equals((UdpOverIPv6Transport)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            return this.UsedForDiscovery.GetHashCode();
        }

        #endregion
    }
}
