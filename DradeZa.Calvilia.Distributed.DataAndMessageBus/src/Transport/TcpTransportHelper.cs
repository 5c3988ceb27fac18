/*
 * Adds and removes the participant QoS properties that load a TCPv4 transport plugin under a given
 * alias. SetCommonTcpProperties writes the plugin load list, library, create function, parent
 * class id, aliases and server bind port. All keys except the load list are built by
 * GetPropertyName from the alias, so two aliases get separate key sets. RemoveCommonTcpProperties
 * deletes the same six keys.
 */
using System.Globalization;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Domain;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport
{
    internal static class TcpTransportHelper
    {
        /// <summary>
        /// This key does not depend on the alias, so setting it overwrites any plugin list already
        /// stored, and removing it drops that list too.
        /// </summary>
        private const string DDS_TRANSPORT_LOAD_PLUGINS_PROPERTY_NAME = "dds.transport.load_plugins";
        /// <summary>
        /// The {0} placeholder takes the transport alias; for example, "tcplan" gives
        /// "dds.transport.TCPv4.tcplan", which is the value stored under the load_plugins key.
        /// </summary>
        private const string DDS_TRANSPORT_TCPV4_PROPERTY_PREFIX = "dds.transport.TCPv4.{0}";
        private const string LIBRARY_PROPERTY_NAME = "dds.transport.TCPv4.{0}.library";
        private const string CREATE_FUNCTION_PROPERTY_NAME = "dds.transport.TCPv4.{0}.create_function";
        private const string PARENT_CLASSID_PROPERTY_NAME = "dds.transport.TCPv4.{0}.parent.classid";
        private const string ALIASES_PROPERTY_NAME = "dds.transport.TCPv4.{0}.aliases";
        private const string SERVER_BIND_PORT_PROPERTY_NAME = "dds.transport.TCPv4.{0}.server_bind_port";

        /// <summary>
        /// Chains six indexer assignments, so existing values under these keys are replaced. The
        /// port is written as invariant-culture decimal text; for example, 7400 becomes "7400".
        /// </summary>
        internal static DomainParticipantQos SetCommonTcpProperties(DomainParticipantQos participantQos, string tcpDdsTransportClass, string tcpTransportAlias, ushort port)
        {
            string transportLoadPluginsPropertyValue = GetPropertyName(DDS_TRANSPORT_TCPV4_PROPERTY_PREFIX, tcpTransportAlias);

            var property = participantQos.Property
                                        .With(p => p[DDS_TRANSPORT_LOAD_PLUGINS_PROPERTY_NAME] = transportLoadPluginsPropertyValue)
                                        .With(p => p[GetPropertyName(LIBRARY_PROPERTY_NAME, tcpTransportAlias)] = "nddstransporttcp")
                                        .With(p => p[GetPropertyName(CREATE_FUNCTION_PROPERTY_NAME, tcpTransportAlias)] = "NDDS_Transport_TCPv4_create")
                                        .With(p => p[GetPropertyName(PARENT_CLASSID_PROPERTY_NAME, tcpTransportAlias)] = tcpDdsTransportClass)
                                        .With(p => p[GetPropertyName(ALIASES_PROPERTY_NAME, tcpTransportAlias)] = tcpTransportAlias)
                                        .With(p => p[GetPropertyName(SERVER_BIND_PORT_PROPERTY_NAME, tcpTransportAlias)] = port.ToString(CultureInfo.InvariantCulture));

            return participantQos.WithProperty(property);
        }

        private static string GetPropertyName(string propertyNameFormat, string tcpTransportAlias)
        {
            // The invariant culture makes the key text independent of the current thread culture.
            return string.Format(CultureInfo.InvariantCulture, propertyNameFormat, tcpTransportAlias);
        }

        /// <summary>
        /// Must get the same alias used in SetCommonTcpProperties, or the alias-specific keys it
        /// wrote will stay in the QoS.
        /// </summary>
        internal static DomainParticipantQos RemoveCommonTcpProperties(DomainParticipantQos participantQos, string tcpTransportAlias)
        {
            string libraryPropertyName = GetPropertyName(LIBRARY_PROPERTY_NAME, tcpTransportAlias);
            string createFunctionPropertyName = GetPropertyName(CREATE_FUNCTION_PROPERTY_NAME, tcpTransportAlias);
            string classIdPropertyName = GetPropertyName(PARENT_CLASSID_PROPERTY_NAME, tcpTransportAlias);
            string aliasesPropertyName = GetPropertyName(ALIASES_PROPERTY_NAME, tcpTransportAlias);
            string serverBindPortPropertyName = GetPropertyName(SERVER_BIND_PORT_PROPERTY_NAME, tcpTransportAlias);

            var property = participantQos.Property
                                        .With(p => p.Remove(DDS_TRANSPORT_LOAD_PLUGINS_PROPERTY_NAME))
                                        .With(p => p.Remove(libraryPropertyName))
                                        .With(p => p.Remove(createFunctionPropertyName))
                                        .With(p => p.Remove(classIdPropertyName))
                                        .With(p => p.Remove(aliasesPropertyName))
                                        .With(p => p.Remove(serverBindPortPropertyName));

            return participantQos.WithProperty(property);
        }
    }
}
