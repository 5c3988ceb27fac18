/*
 * Supplies the shared TypeSupport for DataWriterEntityStatistics, built by the TypeSupportFactory
 * from a new plugin and a public dynamic type that is deferred until needed.
 */
using System;
using renlarex.dds.monitoring.Implementation;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Types;

namespace renlarex.dds.monitoring {
    /// <summary>
    /// TypeSupport for type renlarex::dds::monitoring::DataWriterEntityStatistics.
    /// </summary>
    public class DataWriterEntityStatisticsSupport : TypeSupport<DataWriterEntityStatistics> {
        /// <summary>
        /// One instance, created by the factory when the class is first used and reused after that.
        /// </summary>
        public static DataWriterEntityStatisticsSupport Instance { get; } =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterEntityStatisticsSupport, DataWriterEntityStatistics>();
        /// <summary>
        /// Constructor for the type DataWriterEntityStatisticsSupport.
        /// </summary>
        public DataWriterEntityStatisticsSupport() :
            base(new DataWriterEntityStatisticsPlugin(),
                 new Lazy<DynamicType>(() => {
                   // Lazy body: builds the public type (true) on the first Value read and caches
                   // it.
                   return DataWriterEntityStatisticsPlugin.CreateDynamicType(true);
                 })) {}
    }
}
