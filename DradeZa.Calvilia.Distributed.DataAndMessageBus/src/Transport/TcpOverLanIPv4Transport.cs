using System;
using System.Collections.Generic;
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
    /// Parameters for transport instances built on top of TCPv4 (starting with 'tcplan' alias so name can be used to setup individual properties if needed) plugin.
    /// </summary>
    /// <remarks>
    /// This is a read-only structure describing a transport instance.
    /// More information see RENLAREX Connext Core API Reference Manual: Transports and Interfaces.
    /// </remarks>
    /// <example>
    /// The following example of <see cref="TcpOverLanIPv4Transport"/> uses ushort constructor and sets the transport instance that will NOT be used for discovery on port 4048:
    /// <code><![CDATA[
    /// var lanTransportSettings = new TcpOverLanIPv4Transport(4048);
    /// ]]></code>
    /// </example>
    public sealed class TcpOverLanIPv4Transport : TransportSettingsBase, IEquatable<TcpOverLanIPv4Transport>
    {
        /// <summary>
        /// Used as the server bind port when none is given. It satisfies the rule of 1024 or
        /// higher.
        /// </summary>
        private const int DEFAULT_BINDING_PORT = 7400;
        private const int DEFAULT_MESSAGE_SIZE_MAX = 1400;
        private const string NDDS_TRANSPORT_CLASSID = "NDDS_TRANSPORT_CLASSID_TCPV4_LAN";
        private const string TCP_LAN_TRANSPORT_ALIAS = "tcplan";
        private const string MESSAGE_SIZE_MAX_PROPERTY_NAME = "dds.transport.TCPv4.tcplan.parent.message_size_max";
        private static readonly Regex _transportPeerDescriptorExpression = new Regex(@"^(\d+@)?tcplan://(?<address>.+):[0-9]+$");

        private int _messageSizeMax;
        /// <summary>
        /// Records whether the message size property existed before SetTransportSettings, so
        /// UnsetTransportSettings removes only a value this instance wrote.
        /// </summary>
        private bool _externalQoSMessageSizeMax;

        /// <seealso cref="TransportSettingsBase.UsedForDiscovery"/>
        public override bool UsedForDiscovery { get; }

        /// <summary>
        /// The port on which this transport binds for incoming connections from peers.
        /// </summary>
        [CLSCompliant(false)]
        public ushort BindingBindingPort { get; }

        /// <seealso cref="TransportSettingsBase.TransportPrefix"/>
        public override string TransportPrefix => TCP_LAN_TRANSPORT_ALIAS;

        /// <seealso cref="TransportSettingsBase.MessageSizeMax"/>
        public override int MessageSizeMax => _messageSizeMax;

        /// <summary>
        /// Creates a new instance of the <see cref="TcpOverLanIPv4Transport"/>.
        /// </summary>
        /// <param name="useForDiscovery">Instructs the Connext messaging and discovery subsystem to use this transport for discovery purpose.<br/>
        /// Only participants that have the same used_for_discovery property in the PropertyQosPolicy will be able to communicate.<br/>
        /// Usually <b>true</b> will be assigned in client applications and <b>false</b> in services. Refer to Connext documentation for more info on the subject.
        /// </param>
        /// <param name="bindingPort">The port on which this transport binds for incoming connections from peers.<br/>
        /// It must not be lower than 1024.</param>
        /// <param name="messageSizeMax">Maximum size of RTPS messages. Limits the quantity of user data that can be transmitted in a single RTPS message.<br/>
        /// Set this to the largest message size that can be transmitted on the network without fragmentation. If this value exceeds the underlying network maximum transmission unit (MTU), the operating system will fragment IP packets.<br/>
        /// <para>RENLAREX Connext tuning guide states:<br/>
        /// "Setting the receive buffer size: RENLAREX Data Distribution Service feeds the underlying network stack with [property MessageSizeMax] bytes. The underlying network stack then parses the packets and then sends the user data in an array of RTPS submessages to RENLAREX Data Distribution Service. RENLAREX Data Distribution Service therefore exchanges processing with the underlying network stack by requiring the arrival of relatively large user messages.<br/>
        /// To tell the receiving side that RENLAREX Data Distribution Service is prepared to accept the large messages sent by the underlying transport, use the transport’s receive_message_max setting to set the value for the receive_buffer_size parameter."<br/>
        /// It is recommended that this value cannot exceed the value set in the operating system.<br/>
        /// Some general examples that show what size is appropriate in some cases:<br/>
        /// Ethernet (1500 byte frames, 14 byte header): [property MessageSizeMax] should be set to 1472<br/>
        /// VxWorks: [property MessageSizeMax] should be set to 8192
        /// </para>
        /// </param>
        [CLSCompliant(false)]
        public TcpOverLanIPv4Transport(bool useForDiscovery, ushort bindingPort = DEFAULT_BINDING_PORT, int messageSizeMax = DEFAULT_MESSAGE_SIZE_MAX)
        {
            // Ports below 1024 are rejected before any field is set, so no instance exists with a
            // privileged port.
            Guard.ArgumentNotLowerThan(bindingPort, (ushort) 1024, nameof(bindingPort));
            UsedForDiscovery = useForDiscovery;
            BindingBindingPort = bindingPort;
            _messageSizeMax = messageSizeMax;
        }

        /// <summary>
        /// Creates a new instance of <see cref="TcpOverLanIPv4Transport"/> with sensible defaults.
        /// </summary>
        /// <param name="bindingPort">The port on which this transport binds for incoming connections from peers.<br/>
        /// It must not be lower than 1024.</param>
        /// <remarks>
        /// Assumes <see cref="TransportSettingsBase.MessageSizeMax"/> = 1400 and should not be used for discovery.
        /// </remarks>
        [CLSCompliant(false)]
        public TcpOverLanIPv4Transport(ushort bindingPort)
            : this(false, bindingPort)
        {
        }

        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos,
            IList<string> peersList, ILoggingManager logger)
        {
            // Plugin load and bind port properties are written first, so the message size property
            // below sits beside a plugin entry under the same alias.
            participantQos = TcpTransportHelper.SetCommonTcpProperties(participantQos, NDDS_TRANSPORT_CLASSID, TCP_LAN_TRANSPORT_ALIAS, BindingBindingPort);


            // Discovery changes are built on a local copy and applied only at the return, after
            // the property updates.
            var discoveryProperties = participantQos.Discovery;

            if (UsedForDiscovery)
            {
                // The alias, not the class id, is what discovery lists refer to.
                discoveryProperties = discoveryProperties.With(d => d.EnabledTransports.EnsureContains(TCP_LAN_TRANSPORT_ALIAS));
            }
            else
            {
                discoveryProperties = discoveryProperties.With(d => d.EnabledTransports.Remove(TCP_LAN_TRANSPORT_ALIAS));
            }

            // Invariant culture keeps the string comparable with the stored property value. For
            // example, 1400 becomes "1400".
            var strMessageSizeMax = MessageSizeMax.ToString(CultureInfo.InvariantCulture);
            // This is captured before the else branch writes the property. Otherwise Unset would
            // always see the value as external.
            _externalQoSMessageSizeMax = participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME);
            // A differing existing value takes precedence over the constructor value.
            if (_externalQoSMessageSizeMax && participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME].Value != strMessageSizeMax)
            {
                var externalPropertyValue = participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME];
                logger.CalviliaFrameworkLoggingApplicationHandler.Warn("External QoS already set UDPv4 WAN message size max to {0}, different to new value {1}. Ignoring new value.", externalPropertyValue.Value, strMessageSizeMax);

                // If the external text does not parse, MessageSizeMax stays at the constructor
                // value.
                if (int.TryParse(externalPropertyValue.Value, out var providedMessageSizeMax))
                {
                    logger.CalviliaFrameworkLoggingApplicationHandler.Warn("Updating message size max for UDPv4 WAN as requested by external QoS");
                    // MessageSizeMax now follows the QoS, which also affects Equals.
                    _messageSizeMax = providedMessageSizeMax;
                }
            }
            else
            {
                var propertyWithMessageSize = participantQos.Property.With(p => p[MESSAGE_SIZE_MAX_PROPERTY_NAME] = strMessageSizeMax);
                participantQos = participantQos.WithProperty(propertyWithMessageSize);
            }

            return participantQos.WithDiscovery(discoveryProperties);
        }

        internal override DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos,
            IList<string> peersList)
        {
            // Removes the shared plugin load entry and every alias-specific key written by
            // SetCommonTcpProperties.
            participantQos = TcpTransportHelper.RemoveCommonTcpProperties(participantQos, TCP_LAN_TRANSPORT_ALIAS);

            // A pre-existing external size property is left untouched.
            if (!_externalQoSMessageSizeMax && participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME))
            {
                var propertyWithMessageSize = participantQos.Property.With(b => b.Remove(MESSAGE_SIZE_MAX_PROPERTY_NAME));
                participantQos = participantQos.WithProperty(propertyWithMessageSize);
            }

            // The alias is removed regardless of the discovery setting, so Unset undoes either
            // branch of Set.
            var discoveryProperties =
                participantQos.Discovery.With(d => d.EnabledTransports.Remove(TCP_LAN_TRANSPORT_ALIAS));

            return participantQos.WithDiscovery(discoveryProperties);
        }

        internal override bool IsSupportedPeerFormat(string peer)
        {
            // Non-discovery instances claim no peers.
            if (!UsedForDiscovery)
            {
                return false;
            }

            var match = _transportPeerDescriptorExpression.Match(peer);
            if (!match.Success)
            {
                return false;
            }

            // Only IPv4 literals and DNS names are accepted. IPv6 literals and other host types
            // are rejected. The regex guarantees the address text is not empty.
            var uriHostNameType = Uri.CheckHostName(match.Groups["address"].Value);
            return uriHostNameType == UriHostNameType.IPv4 || uriHostNameType == UriHostNameType.Dns;
        }

        /// <summary>
        /// TCP LAN has no multicast receive address, so this always returns null.
        /// </summary>
        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup) => null;

        /// <summary>
        /// <para>Determines whether the specified <see cref="TcpOverLanIPv4Transport"/> instance is considered equal to the current one.</para>
        /// <para>The comparison is driven by the following properties: UsedForDiscovery, BindingBindingPort and MessageSizeMax.</para>
        /// </summary>
        /// <param name="other">The other <see cref="TcpOverLanIPv4Transport"/> instance.</param>
        public bool Equals(TcpOverLanIPv4Transport other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // MessageSizeMax can change after SetTransportSettings, so equality can change once an
            // instance is applied.
            return UsedForDiscovery == other.UsedForDiscovery
                   && BindingBindingPort == other.BindingBindingPort
                   && MessageSizeMax == other.MessageSizeMax;
        }

        /// <exclude />
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is TcpOverLanIPv4Transport other && Equals(other);
        }

        /// <exclude />
        public override int GetHashCode()
        {
            // Uses two of the three compared fields. Equal instances always hash alike, and
            // instances that differ only in size collide.
            return HashCode.Combine(UsedForDiscovery, BindingBindingPort);
        }
    }
}
