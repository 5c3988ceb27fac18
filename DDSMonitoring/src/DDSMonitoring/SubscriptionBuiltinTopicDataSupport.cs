/*
 * Registers SubscriptionBuiltinTopicData with the DDS runtime. A new plugin instance and a
 * Lazy-wrapped builder for the type description are handed to the base class. The runtime's
 * type-support factory creates the one shared Instance. The using aliases make the names this file
 * uses resolve to this program's own types.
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
using DDSMonitoring;
using SubscriptionBuiltinTopicData = DDSMonitoring.SubscriptionBuiltinTopicData;
using SubscriptionBuiltinTopicDataSupport = DDSMonitoring.SubscriptionBuiltinTopicDataSupport;

namespace DDSMonitoring
{
    public class SubscriptionBuiltinTopicDataSupport :
        TypeSupport<SubscriptionBuiltinTopicData>
    {
        /// <summary>
        /// Set once during static initialization. Because it is get-only, every read returns the
        /// same object.
        /// </summary>
        public static SubscriptionBuiltinTopicDataSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
            .CreateTypeSupport<
                SubscriptionBuiltinTopicDataSupport,
                SubscriptionBuiltinTopicData>();

        public SubscriptionBuiltinTopicDataSupport()
            : base(
                new DDSMonitoring.Implementation.SubscriptionBuiltinTopicDataPlugin(),
                new Lazy<DynamicType>(
                    () => 
                    {
                        // The Lazy<T> defers this until the description is first needed. In its
                        // default mode it runs only once, even with concurrent readers.
                        return DDSMonitoring.Implementation.SubscriptionBuiltinTopicDataPlugin
                            .CreateDynamicType(true);
                    }))
        {
        }
    }
}
