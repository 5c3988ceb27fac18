/*
 * Makes one TypeSupport for InconsistentTopicStatusStatistics available to all callers. The
 * service's factory creates it from a new plugin and a Lazy that defers building the public
 * dynamic type.
 */
using System;
using renlarex.dds.monitoring.Implementation;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Types;

namespace renlarex.dds.monitoring {
    /// <summary>
    /// TypeSupport for type renlarex::dds::monitoring::InconsistentTopicStatusStatistics.
    /// </summary>
    public class InconsistentTopicStatusStatisticsSupport : TypeSupport<InconsistentTopicStatusStatistics> {
        /// <summary>
        /// Initialized by the factory in the static initializer on first use of the class, so this
        /// object is shared rather than built per call.
        /// </summary>
        public static InconsistentTopicStatusStatisticsSupport Instance { get; } =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<InconsistentTopicStatusStatisticsSupport, InconsistentTopicStatusStatistics>();
        /// <summary>
        /// Constructor for the type InconsistentTopicStatusStatisticsSupport.
        /// </summary>
        public InconsistentTopicStatusStatisticsSupport() :
            base(new InconsistentTopicStatusStatisticsPlugin(),
                 new Lazy<DynamicType>(() => {
                   // Deferred work: builds the public dynamic type (true) on the first Value
                   // access only.
                   return InconsistentTopicStatusStatisticsPlugin.CreateDynamicType(true);
                 })) {}
    }
}
