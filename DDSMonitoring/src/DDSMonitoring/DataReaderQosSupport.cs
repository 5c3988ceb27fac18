/*
 * Registers DataReaderQos with the DDS runtime as a type it can handle. The constructor gives the
 * base a fresh plugin for the type and a deferred builder for its dynamic type. The using aliases
 * bind the policy type names this file refers to to the DDSMonitoring namespace, so those names
 * resolve there and not to types in the imported runtime namespaces.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Topics;
using Renlarex.Dds.Publications;
using Renlarex.Dds.Subscriptions;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Utilities.Native;
using Omg.Types;
using DataReaderResourceLimitsQosPolicy = DDSMonitoring.DataReaderResourceLimitsQosPolicy;
using DataReaderProtocolQosPolicy = DDSMonitoring.DataReaderProtocolQosPolicy;
using TransportMulticastQosPolicy = DDSMonitoring.TransportMulticastQosPolicy;
using DataReaderQos = DDSMonitoring.DataReaderQos;
using DataReaderQosSupport = DDSMonitoring.DataReaderQosSupport;

namespace DDSMonitoring
{
    public class DataReaderQosSupport :
        TypeSupport<DataReaderQos>
    {
        /// <summary>
        /// Built by the factory during static initialization, so code that reads Instance never
        /// runs the constructor itself.
        /// </summary>
        public static DataReaderQosSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
            .CreateTypeSupport<
                DataReaderQosSupport,
                DataReaderQos>();

        public DataReaderQosSupport()
            : base(
                new DDSMonitoring.Implementation.DataReaderQosPlugin(),
                new Lazy<DynamicType>(
                    () => 
                    {
                        // True is passed as the argument. The type description is not created
                        // until something first needs it.
                        return DDSMonitoring.Implementation.DataReaderQosPlugin
                            .CreateDynamicType(true);
                    }))
        {
        }
    }
}
