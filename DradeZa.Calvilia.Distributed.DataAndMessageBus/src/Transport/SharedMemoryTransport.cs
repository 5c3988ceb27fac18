using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility.Extension;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    /// <summary>
    /// Parameters for transport instances built on top of built-in SHMEM plugin.
    /// </summary>
    /// <remarks>
    /// This is a read-only structure describing a transport instance.
    /// More information see RENLAREX Connext Core API Reference Manual: Transports and Interfaces.
    /// </remarks>
    /// <example>
    /// The following example of <see cref="SharedMemoryTransport"/> sets the transport instance that will NOT be used for discovery
    /// and will use the default SHMEM message size max:
    /// <code><![CDATA[
    /// var sharedMemoryTransport = new SharedMemoryTransport(false);
    /// ]]></code>
    /// </example>
    public sealed class SharedMemoryTransport : TransportSettingsBase, IEquatable<SharedMemoryTransport>
    {
        /// <summary>
        /// Used for the shared-memory plugin when no size is given, and when the parameterless
        /// constructor is used.
        /// </summary>
        private const int DEFAULT_MESSAGE_SIZE_MAX = 65536;
        private const string SHARED_MEMORY_LOCATOR_PREFIX = "builtin.shmem://";
        private const string DEFAULT_MULTICAST_DISCOVERY_LOCATOR = "builtin.shmem://";
        private const string MESSAGE_SIZE_MAX_PROPERTY_NAME = "dds.transport.shmem.builtin.parent.message_size_max";
        private static readonly Regex _transportLocatorsExpression = new Regex(@"^(\d+@)?(builtin.shmem|shmem)://");

        private int _messageSizeMax;
        /// <summary>
        /// Set by SetTransportSettings and read by UnsetTransportSettings. When the size property
        /// already existed in the QoS, unsetting leaves it in place rather than removing a value
        /// this instance did not write.
        /// </summary>
        private bool _externalQoSMessageSizeMax;

        /// <seealso cref="TransportSettingsBase.UsedForDiscovery"/>
        public override bool UsedForDiscovery { get; }

        /// <seealso cref="TransportSettingsBase.MessageSizeMax"/>
        public override int MessageSizeMax => _messageSizeMax;

        /// <seealso cref="TransportSettingsBase.TransportPrefix"/>
        public override string TransportPrefix => "builtin.shmem";

        /// <summary>
        /// Creates a new instance of the <see cref="SharedMemoryTransport"/>.
        /// </summary>
        public SharedMemoryTransport()
            : this(true, DEFAULT_MESSAGE_SIZE_MAX)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="SharedMemoryTransport"/>.
        /// </summary>
        /// <param name="useForDiscovery">Instructs the Connext messaging and discovery subsystem to use this transport for discovery purpose.<br/>
        /// Only participants that have the same value assigned as user data will be able to communicate.<br/>
        /// Usually <b>true</b> will be assigned in client applications and <b>false</b> in services. Refer to Connext documentation for more info on the subject.
        /// </param>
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
        public SharedMemoryTransport(bool useForDiscovery, int messageSizeMax = DEFAULT_MESSAGE_SIZE_MAX)
        {
            UsedForDiscovery = useForDiscovery;
            _messageSizeMax = messageSizeMax;
        }

        /// <summary>
        /// Steps run in order: enable the builtin mask bit, then update discovery entries and the
        /// peers list, then reconcile the message size property. The QoS is immutable-style, so
        /// each step reassigns participantQos, and callers must use the returned value.
        /// </summary>
        internal override DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger)
        {
            var transportMask = participantQos.TransportBuiltin.Mask;
            // OR-ing keeps any other builtin transports that are already enabled and adds only the
            // shared-memory bit.
            transportMask |= TransportBuiltinMask.Shmem;
            var builtinTransport = participantQos.TransportBuiltin.With(b => { b.Mask = transportMask; });
            participantQos = participantQos.WithTransportBuiltin(builtinTransport);

            // The peers list is changed in place in both branches, so the caller's list reflects
            // this transport's discovery choice.
            if (UsedForDiscovery)
            {
                participantQos = AddDiscoveryProperties(participantQos, peersList);
            }
            else
            {
                participantQos = RemoveAllDiscoveryProperties(participantQos, peersList);
            }

            // Invariant culture keeps the text comparable to the stored property string. For
            // example, 65536 is always written as "65536", whatever the thread culture.
            var strMessageSizeMax = MessageSizeMax.ToString(CultureInfo.InvariantCulture);
            // This must be captured before the else branch writes the property. Otherwise every
            // later Unset would treat the value as external and leave it behind.
            _externalQoSMessageSizeMax = participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME);
            // An existing value that differs wins over this instance. If it is equal, the else
            // branch rewrites the same string, which changes nothing.
            if (_externalQoSMessageSizeMax && participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME].Value != strMessageSizeMax)
            {
                var externalPropertyValue = participantQos.Property.Value[MESSAGE_SIZE_MAX_PROPERTY_NAME];
                logger.CalviliaFrameworkLoggingApplicationHandler.Warn("External QoS already set UDPv6 message size max to {0}, different to new value {1}. Ignoring new value.", externalPropertyValue.Value, strMessageSizeMax);

                // If the external string does not parse as an int, MessageSizeMax keeps the
                // constructor value while the QoS keeps the external text.
                if (int.TryParse(externalPropertyValue.Value, out var providedMessageSizeMax))
                {
                    logger.CalviliaFrameworkLoggingApplicationHandler.Warn("Updating message size max for UDPv6 as requested by external QoS");
                    // After this, MessageSizeMax reports the external value. Equals and the size
                    // reported to callers then depend on the QoS this instance was applied to.
                    _messageSizeMax = providedMessageSizeMax;
                }
            }
            else
            {
                var propertyWithMessageSize = participantQos.Property.With(p => p[MESSAGE_SIZE_MAX_PROPERTY_NAME] = strMessageSizeMax);
                participantQos = participantQos.WithProperty(propertyWithMessageSize);
            }

            return participantQos;
        }

        private static DomainParticipantQos AddDiscoveryProperties(DomainParticipantQos participantQos, ICollection<string> peersList)
        {
            // The peers list and the discovery lists receive the same shared-memory locator, so
            // peer filtering and initial peers stay in step.
            peersList.EnsureContains(SHARED_MEMORY_LOCATOR_PREFIX);
            var discoveryProperties = participantQos.Discovery
                .With(d => d.EnabledTransports.EnsureContains("builtin.shmem"))
                .With(d => d.InitialPeers.EnsureContains(DEFAULT_MULTICAST_DISCOVERY_LOCATOR));

            return participantQos.WithDiscovery(discoveryProperties);
        }

        private static DomainParticipantQos RemoveAllDiscoveryProperties(DomainParticipantQos participantQos, ICollection<string> peersList)
        {
            // Removal runs whether or not the locator was present, so unsetting a transport that
            // never enabled discovery still needs no special case.
            peersList.Remove(SHARED_MEMORY_LOCATOR_PREFIX);
            var discoveryProperties = participantQos.Discovery
                .With(d => d.EnabledTransports.Remove("builtin.shmem"))
                .With(d => d.InitialPeers.Remove(DEFAULT_MULTICAST_DISCOVERY_LOCATOR));

            return participantQos.WithDiscovery(discoveryProperties);
        }

        internal override DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList)
        {
            var transportMask = participantQos.TransportBuiltin.Mask;
            // Clears only the shared-memory bit, leaving other builtin transports enabled.
            transportMask &= ~TransportBuiltinMask.Shmem;
            var builtinTransport = participantQos.TransportBuiltin.With(b => { b.Mask = transportMask; });
            participantQos = participantQos.WithTransportBuiltin(builtinTransport);

            // Only a property this instance wrote itself is removed. A pre-existing external value
            // survives Unset.
            if (!_externalQoSMessageSizeMax && participantQos.Property.Value.ContainsKey(MESSAGE_SIZE_MAX_PROPERTY_NAME))
            {
                var propertyWithMessageSize = participantQos.Property.With(b => b.Remove(MESSAGE_SIZE_MAX_PROPERTY_NAME));
                participantQos = participantQos.WithProperty(propertyWithMessageSize);
            }

            // Discovery entries are removed even if this instance was configured without
            // discovery, so Unset never leaves a shared-memory locator behind.
            return RemoveAllDiscoveryProperties(participantQos, peersList);
        }

        internal override bool IsSupportedPeerFormat(string peer)
        {
            // A transport not used for discovery reports every peer as unsupported, so no peer is
            // routed to it.
            return UsedForDiscovery && _transportLocatorsExpression.IsMatch(peer);
        }

        /// <summary>
        /// Shared memory has no multicast receive address, so this always returns null.
        /// </summary>
        internal override string GetMulticastReceiveAddress(int domainId, int multicastGroup) => null;

        /// <summary>
        /// <para>Determines whether the specified <see cref="SharedMemoryTransport"/> instance is considered equal to the current one.</para>
        /// <para>The comparison is driven by the following properties: UsedForDiscovery and MessageSizeMax.</para>
        /// </summary>
        /// <param name="other">The other <see cref="SharedMemoryTransport"/> instance.</param>
        public bool Equals(SharedMemoryTransport other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // MessageSizeMax may have been replaced by an external QoS value, so two instances
            // built alike can compare unequal after being applied.
            return UsedForDiscovery == other.UsedForDiscovery &&
                   MessageSizeMax == other.MessageSizeMax;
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

            return obj is SharedMemoryTransport other && Equals(other);
        }

        /// <exclude />
        public override int GetHashCode()
        {
            // Hashes only UsedForDiscovery, a field Equals also compares. Equal instances
            // therefore always share a hash, and instances that differ only in size collide.
            return UsedForDiscovery.GetHashCode();
        }
    }
}
