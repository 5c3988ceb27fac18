/*
 * Writes and removes the two participant QoS properties shared by the TCP-based transports: the
 * system resource limit flag for the server bind port, and the server bind port keyed under the
 * transport alias. Removing both only works when RemoveCommonTcpProperties gets the same alias
 * used in SetCommonTcpProperties.
 */
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;
using System.Collections.Immutable;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    /// <summary>
    ///     Helper methods setting common defaults for TCP based transport.
    /// </summary>
    internal static partial class TcpTransportHelper
    {
        #region Internal methods

        /// <summary>
        /// The key is the alias, a dot, then the property name, so "dds.transport.TCPv4.tcplan"
        /// gives the LAN transport its own key.
        /// </summary>
        internal static DomainParticipantQos SetCommonTcpProperties(DomainParticipantQos participantQos, string tcpDdsTransportClass, string tcpTransportAlias, ushort port)
        {
            // Bind all available interfaces
            var tcpServerBindPortProperty = tcpTransportAlias + "." + TcpPropertyName.SERVER_BIND_PORT;
            return participantQos
                .SetPropertyUnique(p => p[SYSTEM_RESOURCE_LIMITS_PROPERTY_TRANSPORT_SERVER_BIND_PORT] = new Property.Entry("false")) // DDS.SystemResourceLimits.TRANSPORT_SERVER_BIND_PORT
                .SetPropertyUnique(p => p[tcpServerBindPortProperty] = new Property.Entry(port.ToString()));
        }

        internal static DomainParticipantQos RemoveCommonTcpProperties(DomainParticipantQos participantQos, string tcpTransportAlias)
        {
            // Builds the alias key the same way as SetCommonTcpProperties, so both entries it set
            // are dropped.
            return participantQos
                .RemoveProperty(SYSTEM_RESOURCE_LIMITS_PROPERTY_TRANSPORT_SERVER_BIND_PORT)
                .RemoveProperty(tcpTransportAlias + "." + TcpPropertyName.SERVER_BIND_PORT);
        }

        #endregion
    }
}
