using System.Collections.Generic;
using Renlarex.Dds.Domain;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    /// <summary>
    /// Includes common parameters for transport instances.
    /// </summary>
    /// <remarks>
    /// This is a read-only structure describing a transport instance.
    /// More information see RENLAREX Connext Core API Reference Manual: Transports and Interfaces.
    /// <para>Additional transport implementations must be derived from the <see cref="TransportSettingsBase"/>.</para>
    /// </remarks>
    public abstract class TransportSettingsBase
    {
        /// <summary>
        /// Boolean QoS properties are written as "1" and "0".
        /// </summary>
        private const string DDS_TRUE_PROPERTY_STRING = "1";
        private const string DDS_FALSE_PROPERTY_STRING = "0";
        /// <exclude />
        protected const string LOCATOR_TRANSPORT_ADDRESS_SEPARATOR = "://";

        /// <summary>
        /// Implementations may change peersList in place and return a new QoS. Callers must keep
        /// the returned value.
        /// </summary>
        internal abstract DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger);
        internal abstract DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList);
        /// <summary>
        /// Decides whether a peer string belongs to this transport. The implementations shown
        /// return false whenever the transport is not used for discovery.
        /// </summary>
        internal abstract bool IsSupportedPeerFormat(string peer);
        /// <summary>
        /// The implementations shown return null when the transport has no multicast address.
        /// </summary>
        internal abstract string GetMulticastReceiveAddress(int domainId, int multicastGroup);

        /// <summary>
        /// <para>Prefix for transport peer locator.</para>
        /// <para>Allows peer filtering/configuration for individual transport QoS. More information see RENLAREX Connext Core API Reference Manual: Discovery, Section: Mapping Between Locators and a Specific Language API.</para>
        /// </summary>
        public abstract string TransportPrefix { get; }

        /// <summary>
        /// Indicates whether this transport is used for discovery.
        /// </summary>
        public abstract bool UsedForDiscovery { get; }

        /// <summary>
        /// Maximum size of RTPS messages. Limits the quantity of user data that can be transmitted in a single RTPS message.
        /// </summary>
        public abstract int MessageSizeMax { get; }

        /// <exclude />
        protected static string GetDdsBooleanPropertyString(bool value)
        {
            // Converts a bool to the "1"/"0" form that boolean properties expect.
            return value ? DDS_TRUE_PROPERTY_STRING : DDS_FALSE_PROPERTY_STRING;
        }
    }
}
