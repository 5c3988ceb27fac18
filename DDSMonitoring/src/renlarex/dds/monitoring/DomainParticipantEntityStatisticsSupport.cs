/*
 * Offers the shared TypeSupport for DomainParticipantEntityStatistics. The TypeSupportFactory
 * creates it, and the constructor combines a new plugin with a public dynamic type built lazily.
 */
using System;
using renlarex.dds.monitoring.Implementation;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Types;

namespace renlarex.dds.monitoring {
    /// <summary>
    /// TypeSupport for type renlarex::dds::monitoring::DomainParticipantEntityStatistics.
    /// </summary>
    public class DomainParticipantEntityStatisticsSupport : TypeSupport<DomainParticipantEntityStatistics> {
        /// <summary>
        /// The static initializer runs the factory once, when the class is first used; every later
        /// read returns that same object.
        /// </summary>
        public static DomainParticipantEntityStatisticsSupport Instance { get; } =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DomainParticipantEntityStatisticsSupport, DomainParticipantEntityStatistics>();
        /// <summary>
        /// Constructor for the type DomainParticipantEntityStatisticsSupport.
        /// </summary>
        public DomainParticipantEntityStatisticsSupport() :
            base(new DomainParticipantEntityStatisticsPlugin(),
                 new Lazy<DynamicType>(() => {
                   // Only the first Value read runs this, creating the public variant (true) and
                   // keeping it.
                   return DomainParticipantEntityStatisticsPlugin.CreateDynamicType(true);
                 })) {}
    }
}
