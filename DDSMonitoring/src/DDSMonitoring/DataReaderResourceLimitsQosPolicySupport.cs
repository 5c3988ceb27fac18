/*
 * Exposes DataReaderResourceLimitsQosPolicy to the runtime as a topic type. The runtime's
 * type-support factory makes one shared Instance when the class is first initialized. Each
 * constructor call hands the base class a newly built plugin and a Lazy wrapper around the
 * dynamic-type builder, so creating the support object does not yet build the public description.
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
using Duration_t = DDSMonitoring.Duration_t;
using DurabilityQosPolicyKind = DDSMonitoring.DurabilityQosPolicyKind;
using DataReaderResourceLimitsQosPolicy = DDSMonitoring.DataReaderResourceLimitsQosPolicy;
using DataReaderResourceLimitsQosPolicySupport = DDSMonitoring.DataReaderResourceLimitsQosPolicySupport;

namespace DDSMonitoring
{
    public class DataReaderResourceLimitsQosPolicySupport :
        TypeSupport<DataReaderResourceLimitsQosPolicy>
    {
        /// <summary>
        /// Initialized once with the class. The get-only property then returns that same object on
        /// every access.
        /// </summary>
        public static DataReaderResourceLimitsQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
            .CreateTypeSupport<
                DataReaderResourceLimitsQosPolicySupport,
                DataReaderResourceLimitsQosPolicy>();

        public DataReaderResourceLimitsQosPolicySupport()
            : base(
                new DDSMonitoring.Implementation.DataReaderResourceLimitsQosPolicyPlugin(),
                new Lazy<DynamicType>(
                    () => 
                    {
                        // Because the Lazy<T> defers it, this runs only on first use of the
                        // description. In the default thread-safe mode an exception thrown here is
                        // cached and thrown again on later reads.
                        return DDSMonitoring.Implementation.DataReaderResourceLimitsQosPolicyPlugin
                            .CreateDynamicType(true);
                    }))
        {
        }
    }
}
