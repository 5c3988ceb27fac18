/*
 * Supplies type support for DataReaderProtocolQosPolicy by passing the base class two things: a
 * new plugin instance for that type, and a Lazy that builds the type description only when it is
 * first asked for. Other code reaches the single shared object through Instance, which the
 * runtime's type-support factory creates.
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
using DataReaderProtocolQosPolicy = DDSMonitoring.DataReaderProtocolQosPolicy;
using DataReaderProtocolQosPolicySupport = DDSMonitoring.DataReaderProtocolQosPolicySupport;

namespace DDSMonitoring
{
    public class DataReaderProtocolQosPolicySupport :
        TypeSupport<DataReaderProtocolQosPolicy>
    {
        /// <summary>
        /// A static auto-property initializer, so it runs once when the class is initialized. The
        /// property is get-only, so every caller gets that same object.
        /// </summary>
        public static DataReaderProtocolQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
            .CreateTypeSupport<
                DataReaderProtocolQosPolicySupport,
                DataReaderProtocolQosPolicy>();

        public DataReaderProtocolQosPolicySupport()
            : base(
                new DDSMonitoring.Implementation.DataReaderProtocolQosPolicyPlugin(),
                new Lazy<DynamicType>(
                    () => 
                    {
                        // The Lazy<T> defers this call until the first read of its Value. In its
                        // default mode it runs the factory once, even when several threads read it
                        // at the same moment.
                        return DDSMonitoring.Implementation.DataReaderProtocolQosPolicyPlugin
                            .CreateDynamicType(true);
                    }))
        {
        }
    }
}
