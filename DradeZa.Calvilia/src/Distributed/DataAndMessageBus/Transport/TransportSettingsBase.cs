using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using DradeZa.Calvilia.Base.Logging.Interface;
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    /// <summary>
    ///     Defines settings needed to setup DDS TransportBuiltin Settings.
    /// </summary>
    public abstract class TransportSettingsBase
    {
        #region Fields

        /// <summary>
        ///     The locator transport address separator
        /// </summary>
        protected const string LOCATOR_TRANSPORT_ADDRESS_SEPARATOR = "://";

        #endregion

        #region Protected methods

        /// <summary>
        ///     Gets the string representation for the generic <see langword="bool" /> value used by DDS in
        ///     property definitions.
        /// </summary>
        /// <param name="value">Either <see langword="true" /> or <see langword="false" />.</param>
        /// <returns>The property string for <paramref name="value" />.</returns>
        protected static string GetDdsBooleanPropertyString(bool value) => value.ToString();

        #endregion

        #region Abstract methods

        /// <summary>
        ///     Sets the transport settings.
        /// </summary>
        /// <param name="participantQos">The participant qos.</param>
        /// <param name="peersList">The dds discovery peers.</param>
        /// <param name="logger">The logger.</param>
        internal abstract DomainParticipantQos SetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList, ILoggingManager logger);

        /// <summary>
        ///     Unsets the transport settings.
        /// </summary>
        /// <param name="participantQos">The participant qos.</param>
        /// <param name="peersList">The dds discovery peers.</param>
        /// <returns>Adjusted participant qos.</returns>
        internal abstract DomainParticipantQos UnsetTransportSettings(DomainParticipantQos participantQos, IList<string> peersList);

        /// <summary>
        /// Determines whether this peer has a supported format for this transport.
        /// </summary>
        /// <param name="peer">Connection peer which is to be checked</param>
        /// <returns>True in case of valid connection, false otherwise.</returns>
        internal abstract bool IsSupportedPeerFormat(string peer);

        /// <summary>
        /// Returns an address of multicast receive address for Datalad and Messagebus.
        /// </summary>
        /// <param name="domainId">The domain identifier.</param>
        /// <param name="multicastGroup">The multicast group.</param>
        /// <returns>Multicast receive address for Datalad and Messagebus as string.</returns>
        internal abstract string GetMulticastReceiveAddress(int domainId, int multicastGroup);
        #endregion

        #region Public access methods

        /// <summary>
        /// Gets the transport prefix.
        /// </summary>
        /// <value>
        /// The transport prefix.
        /// </value>
        public abstract string TransportPrefix { get; }
        /// <summary>
        /// Gets a value indicating whether [used for discovery].
        /// </summary>
        /// <value>
        /// <c>true</c> if [used for discovery]; otherwise, <c>false</c>.
        /// </value>
        public abstract bool UsedForDiscovery { get; }
        /// <summary>
        /// Gets the size of the message maximum.
        /// </summary>
        /// <value>
        /// The size of the message maximum.
        /// </value>
        public abstract int MessageSizeMax { get; }

        #endregion
    }
}
