/*
 * Provides the type support for TopicBuiltinTopicData. It joins a newly constructed plugin with a
 * Lazy that builds the type description only when something first asks for it. The runtime's
 * type-support factory makes the shared Instance while the class initializes.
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
using TopicBuiltinTopicData = DDSMonitoring.TopicBuiltinTopicData;
using TopicBuiltinTopicDataSupport = DDSMonitoring.TopicBuiltinTopicDataSupport;

namespace DDSMonitoring
{
    public class TopicBuiltinTopicDataSupport :
        TypeSupport<TopicBuiltinTopicData>
    {
        /// <summary>
        /// Created through the factory rather than by calling new directly. The get-only property
        /// then returns that one object.
        /// </summary>
        public static TopicBuiltinTopicDataSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
            .CreateTypeSupport<
                TopicBuiltinTopicDataSupport,
                TopicBuiltinTopicData>();

        public TopicBuiltinTopicDataSupport()
            : base(
                new DDSMonitoring.Implementation.TopicBuiltinTopicDataPlugin(),
                new Lazy<DynamicType>(
                    () => 
                    {
                        // Not run while the constructor runs. The first read of the Lazy value
                        // triggers it once.
                        return DDSMonitoring.Implementation.TopicBuiltinTopicDataPlugin
                            .CreateDynamicType(true);
                    }))
        {
        }
    }
}
