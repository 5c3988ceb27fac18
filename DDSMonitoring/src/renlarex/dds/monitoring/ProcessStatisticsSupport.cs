/*
 * Exposes the shared TypeSupport for ProcessStatistics, created by the TypeSupportFactory with a
 * new plugin and a public dynamic type built on demand.
 */
using System;
using renlarex.dds.monitoring.Implementation;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Types;

namespace renlarex.dds.monitoring {
    /// <summary>
    /// TypeSupport for type renlarex::dds::monitoring::ProcessStatistics.
    /// </summary>
    public class ProcessStatisticsSupport : TypeSupport<ProcessStatistics> {
        /// <summary>
        /// Built once by the factory when the class is first used and shared by every caller.
        /// </summary>
        public static ProcessStatisticsSupport Instance { get; } =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ProcessStatisticsSupport, ProcessStatistics>();
        /// <summary>
        /// Constructor for the type ProcessStatisticsSupport.
        /// </summary>
        public ProcessStatisticsSupport() :
            base(new ProcessStatisticsPlugin(),
                 new Lazy<DynamicType>(() => {
                   // Runs at the first read of Value; true requests the public type.
                   return ProcessStatisticsPlugin.CreateDynamicType(true);
                 })) {}
    }
}
