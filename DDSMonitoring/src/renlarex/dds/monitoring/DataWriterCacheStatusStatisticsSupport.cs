/*
 * Exposes the TypeSupport for DataWriterCacheStatusStatistics. The service's TypeSupportFactory
 * creates one shared instance, which holds a new plugin and a public dynamic type that is built
 * only when first needed.
 */
using System;
using renlarex.dds.monitoring.Implementation;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Types;

namespace renlarex.dds.monitoring {
    /// <summary>
    /// TypeSupport for type renlarex::dds::monitoring::DataWriterCacheStatusStatistics.
    /// </summary>
    public class DataWriterCacheStatusStatisticsSupport : TypeSupport<DataWriterCacheStatusStatistics> {
        /// <summary>
        /// The static initializer sets this once, on first use of the class. Every caller shares
        /// this factory-built object rather than constructing its own.
        /// </summary>
        public static DataWriterCacheStatusStatisticsSupport Instance { get; } =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterCacheStatusStatisticsSupport, DataWriterCacheStatusStatistics>();
        /// <summary>
        /// Constructor for the type DataWriterCacheStatusStatisticsSupport.
        /// </summary>
        public DataWriterCacheStatusStatisticsSupport() :
            base(new DataWriterCacheStatusStatisticsPlugin(),
                 new Lazy<DynamicType>(() => {
                   // Runs only on the first read of the Lazy's Value, building the public type
                   // (argument true) at that point.
                   return DataWriterCacheStatusStatisticsPlugin.CreateDynamicType(true);
                 })) {}
    }
}
