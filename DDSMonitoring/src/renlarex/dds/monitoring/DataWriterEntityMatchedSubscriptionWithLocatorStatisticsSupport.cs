/*
 * Holds the single TypeSupport for DataWriterEntityMatchedSubscriptionWithLocatorStatistics. It is
 * produced by the service environment's TypeSupportFactory and passes the base class a new plugin
 * plus a Lazy that creates the public dynamic type when asked.
 */
using System;
using renlarex.dds.monitoring.Implementation;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Types;

namespace renlarex.dds.monitoring {
    /// <summary>
    /// TypeSupport for type renlarex::dds::monitoring::DataWriterEntityMatchedSubscriptionWithLocatorStatistics.
    /// </summary>
    public class DataWriterEntityMatchedSubscriptionWithLocatorStatisticsSupport : TypeSupport<DataWriterEntityMatchedSubscriptionWithLocatorStatistics> {
        /// <summary>
        /// Created through the factory by the static initializer rather than by calling the
        /// constructor, so all code reading Instance shares one object.
        /// </summary>
        public static DataWriterEntityMatchedSubscriptionWithLocatorStatisticsSupport Instance { get; } =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterEntityMatchedSubscriptionWithLocatorStatisticsSupport, DataWriterEntityMatchedSubscriptionWithLocatorStatistics>();
        /// <summary>
        /// Constructor for the type DataWriterEntityMatchedSubscriptionWithLocatorStatisticsSupport.
        /// </summary>
        public DataWriterEntityMatchedSubscriptionWithLocatorStatisticsSupport() :
            base(new DataWriterEntityMatchedSubscriptionWithLocatorStatisticsPlugin(),
                 new Lazy<DynamicType>(() => {
                   // Passing true asks the plugin for the public form of the type; this runs only
                   // at the first Value access.
                   return DataWriterEntityMatchedSubscriptionWithLocatorStatisticsPlugin.CreateDynamicType(true);
                 })) {}
    }
}
