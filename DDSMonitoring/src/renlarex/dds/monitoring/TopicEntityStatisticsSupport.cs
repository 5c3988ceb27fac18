/*
 * Supplies the shared TypeSupport for TopicEntityStatistics through the TypeSupportFactory,
 * pairing a new plugin with a lazily built public dynamic type.
 */
using System;
using renlarex.dds.monitoring.Implementation;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Types;

namespace renlarex.dds.monitoring {
    /// <summary>
    /// TypeSupport for type renlarex::dds::monitoring::TopicEntityStatistics.
    /// </summary>
    public class TopicEntityStatisticsSupport : TypeSupport<TopicEntityStatistics> {
        /// <summary>
        /// Created once by the factory in the static initializer, when the class is first used, and
        /// then shared.
        /// </summary>
        public static TopicEntityStatisticsSupport Instance { get; } =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TopicEntityStatisticsSupport, TopicEntityStatistics>();
        /// <summary>
        /// Constructor for the type TopicEntityStatisticsSupport.
        /// </summary>
        public TopicEntityStatisticsSupport() :
            base(new TopicEntityStatisticsPlugin(),
                 new Lazy<DynamicType>(() => {
                   // Builds the public type (true) on the first Value read, then caches it inside
                   // the Lazy.
                   return TopicEntityStatisticsPlugin.CreateDynamicType(true);
                 })) {}
    }
}
