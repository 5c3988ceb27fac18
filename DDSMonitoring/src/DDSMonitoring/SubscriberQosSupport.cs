/*
 * Provides the type support for SubscriberQos. The constructor gives the base a fresh plugin and a
 * Lazy builder for the type description, so no description is made while the object is being
 * built. Callers share the single object exposed as Instance.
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
using SubscriberProtocolQosPolicy = DDSMonitoring.SubscriberProtocolQosPolicy;
using SubscriberQos = DDSMonitoring.SubscriberQos;
using SubscriberQosSupport = DDSMonitoring.SubscriberQosSupport;

namespace DDSMonitoring
{
    public class SubscriberQosSupport :
        TypeSupport<SubscriberQos>
    {
        /// <summary>
        /// Obtained from the runtime's type-support factory during static initialization of this
        /// class.
        /// </summary>
        public static SubscriberQosSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
            .CreateTypeSupport<
                SubscriberQosSupport,
                SubscriberQos>();

        public SubscriberQosSupport()
            : base(
                new DDSMonitoring.Implementation.SubscriberQosPlugin(),
                new Lazy<DynamicType>(
                    () => 
                    {
                        // Evaluated once, on first use of the Lazy value, with true as the
                        // argument.
                        return DDSMonitoring.Implementation.SubscriberQosPlugin
                            .CreateDynamicType(true);
                    }))
        {
        }
    }
}
