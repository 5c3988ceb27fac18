/*
 * Exposes SubscriberProtocolQosPolicy to the runtime as a usable type. Each constructed support
 * object receives its own new plugin and a Lazy that builds the type description when it is first
 * read. The static Instance, created through the runtime's type-support factory, is the object the
 * rest of the code shares.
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
using SubscriberProtocolQosPolicySupport = DDSMonitoring.SubscriberProtocolQosPolicySupport;

namespace DDSMonitoring
{
    public class SubscriberProtocolQosPolicySupport :
        TypeSupport<SubscriberProtocolQosPolicy>
    {
        /// <summary>
        /// Initialized once with the class. The get-only property keeps returning that same object.
        /// </summary>
        public static SubscriberProtocolQosPolicySupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
            .CreateTypeSupport<
                SubscriberProtocolQosPolicySupport,
                SubscriberProtocolQosPolicy>();

        public SubscriberProtocolQosPolicySupport()
            : base(
                new DDSMonitoring.Implementation.SubscriberProtocolQosPolicyPlugin(),
                new Lazy<DynamicType>(
                    () => 
                    {
                        // Nothing is built until the Lazy value is first used. Any exception
                        // thrown here is cached and thrown again on later reads.
                        return DDSMonitoring.Implementation.SubscriberProtocolQosPolicyPlugin
                            .CreateDynamicType(true);
                    }))
        {
        }
    }
}
