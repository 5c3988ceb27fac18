/*
 * Provides the shared TypeSupport for DataWriterEntityMatchedSubscriptionStatistics. The factory
 * creates the instance, and the constructor pairs a fresh plugin with a public dynamic type that
 * is built on demand.
 */
using System;
using renlarex.dds.monitoring.Implementation;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Types;

namespace renlarex.dds.monitoring {
    /// <summary>
    /// TypeSupport for type renlarex::dds::monitoring::DataWriterEntityMatchedSubscriptionStatistics.
    /// </summary>
    public class DataWriterEntityMatchedSubscriptionStatisticsSupport : TypeSupport<DataWriterEntityMatchedSubscriptionStatistics> {
        /// <summary>
        /// Because this is a static initializer, the factory runs once, the first time the class is
        /// touched, and every caller gets the same object.
        /// </summary>
        public static DataWriterEntityMatchedSubscriptionStatisticsSupport Instance { get; } =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterEntityMatchedSubscriptionStatisticsSupport, DataWriterEntityMatchedSubscriptionStatistics>();
        /// <summary>
        /// Constructor for the type DataWriterEntityMatchedSubscriptionStatisticsSupport.
        /// </summary>
        public DataWriterEntityMatchedSubscriptionStatisticsSupport() :
            base(new DataWriterEntityMatchedSubscriptionStatisticsPlugin(),
                 new Lazy<DynamicType>(() => {
                   // Deferred until Lazy.Value is first read; the default Lazy mode lets only one
                   // thread run this build.
                   return DataWriterEntityMatchedSubscriptionStatisticsPlugin.CreateDynamicType(true);
                 })) {}
    }
}
