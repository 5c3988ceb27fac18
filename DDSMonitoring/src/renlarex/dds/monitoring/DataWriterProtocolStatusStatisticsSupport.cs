/*
 * Gives DataWriterProtocolStatusStatistics a single shared TypeSupport from the service's
 * TypeSupportFactory. Its constructor combines a new plugin with a Lazy that defers building the
 * public dynamic type.
 */
using System;
using renlarex.dds.monitoring.Implementation;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Types;

namespace renlarex.dds.monitoring {
    /// <summary>
    /// TypeSupport for type renlarex::dds::monitoring::DataWriterProtocolStatusStatistics.
    /// </summary>
    public class DataWriterProtocolStatusStatisticsSupport : TypeSupport<DataWriterProtocolStatusStatistics> {
        /// <summary>
        /// Assigned once by the static initializer; the factory, not a direct constructor call,
        /// produces the object every caller sees.
        /// </summary>
        public static DataWriterProtocolStatusStatisticsSupport Instance { get; } =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterProtocolStatusStatisticsSupport, DataWriterProtocolStatusStatistics>();
        /// <summary>
        /// Constructor for the type DataWriterProtocolStatusStatisticsSupport.
        /// </summary>
        public DataWriterProtocolStatusStatisticsSupport() :
            base(new DataWriterProtocolStatusStatisticsPlugin(),
                 new Lazy<DynamicType>(() => {
                   // Executes on the first read of Value only; true selects the public type
                   // variant.
                   return DataWriterProtocolStatusStatisticsPlugin.CreateDynamicType(true);
                 })) {}
    }
}
