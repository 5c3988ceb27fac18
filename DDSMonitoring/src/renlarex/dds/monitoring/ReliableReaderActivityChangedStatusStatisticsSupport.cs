/*
 * Provides the single TypeSupport for ReliableReaderActivityChangedStatusStatistics, obtained from
 * the service environment's factory. The constructor hands the base a fresh plugin and a Lazy that
 * builds the public dynamic type only when it is requested.
 */
using System;
using renlarex.dds.monitoring.Implementation;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Types;

namespace renlarex.dds.monitoring {
    /// <summary>
    /// TypeSupport for type renlarex::dds::monitoring::ReliableReaderActivityChangedStatusStatistics.
    /// </summary>
    public class ReliableReaderActivityChangedStatusStatisticsSupport : TypeSupport<ReliableReaderActivityChangedStatusStatistics> {
        /// <summary>
        /// The static initializer assigns this once, via the factory rather than the constructor,
        /// and all callers reuse it.
        /// </summary>
        public static ReliableReaderActivityChangedStatusStatisticsSupport Instance { get; } =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ReliableReaderActivityChangedStatusStatisticsSupport, ReliableReaderActivityChangedStatusStatistics>();
        /// <summary>
        /// Constructor for the type ReliableReaderActivityChangedStatusStatisticsSupport.
        /// </summary>
        public ReliableReaderActivityChangedStatusStatisticsSupport() :
            base(new ReliableReaderActivityChangedStatusStatisticsPlugin(),
                 new Lazy<DynamicType>(() => {
                   // Lazy body run on the first Value read only; Lazy's default mode keeps it to
                   // one thread, and true selects the public type.
                   return ReliableReaderActivityChangedStatusStatisticsPlugin.CreateDynamicType(true);
                 })) {}
    }
}
