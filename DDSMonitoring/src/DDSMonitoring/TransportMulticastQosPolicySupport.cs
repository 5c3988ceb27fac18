/*
 * Exposes TransportMulticastQosPolicy to the runtime as a type it can handle. The constructor
 * passes a fresh plugin instance and a deferred builder for the type description to the base
 * class. The runtime's type-support factory produces the single shared Instance that the rest of
 * the code uses.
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
using TransportMulticastQosPolicy = DDSMonitoring.TransportMulticastQosPolicy;
using TransportMulticastQosPolicySupport = DDSMonitoring.TransportMulticastQosPolicySupport;

namespace DDSMonitoring
{
    public class TransportMulticastQosPolicySupport :
        TypeSupport<TransportMulticastQosPolicy>
    {
        /// <summary>
        /// Initialized once, together with the class. The get-only property then keeps returning
        /// the same object.
        /// </summary>
        public static TransportMulticastQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
            .CreateTypeSupport<
                TransportMulticastQosPolicySupport,
                TransportMulticastQosPolicy>();

        public TransportMulticastQosPolicySupport()
            : base(
                new DDSMonitoring.Implementation.TransportMulticastQosPolicyPlugin(),
                new Lazy<DynamicType>(
                    () => 
                    {
                        // The Lazy<T> holds this back until the first request. In its default
                        // thread-safe mode a failure here is cached and thrown again on each later
                        // access.
                        return DDSMonitoring.Implementation.TransportMulticastQosPolicyPlugin
                            .CreateDynamicType(true);
                    }))
        {
        }
    }
}
