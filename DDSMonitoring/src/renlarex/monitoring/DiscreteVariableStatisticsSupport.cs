/*
 * Type support for DiscreteVariableStatistics. It pairs a DiscreteVariableStatisticsPlugin with a
 * public dynamic type that is built lazily, and exposes one shared Instance created through the
 * service environment's TypeSupportFactory.
 */
using System;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Internal;
using Renlarex.Dds.Topics;
using Renlarex.Dds.Infrastructure;
using Renlarex.Types.Dynamic;
using DDS = Renlarex.Dds;
using Omg.Types;
using renlarex.monitoring.Implementation;

namespace renlarex.monitoring
{
    ///
    /// Platform-independent type-support class for renlarex.monitoring.DiscreteVariableStatistics
    ///
    public class DiscreteVariableStatisticsSupport : TypeSupport<DiscreteVariableStatistics> {
        /// <summary>
        /// The plugin builds its private type (isPublic false) when it is constructed, while Lazy
        /// delays the public type until it is first requested.
        /// </summary>
        public DiscreteVariableStatisticsSupport() : base (new DiscreteVariableStatisticsPlugin(), new Lazy<DynamicType>(() => DiscreteVariableStatisticsPlugin.CreateDynamicType(isPublic: true))) 
        { }
        /// <summary>
        /// The plugin's type needs DiscreteVariableSupport.Instance for minimum and maximum, so
        /// that support is reached while this one is being built.
        /// </summary>
        public static renlarex.monitoring.DiscreteVariableStatisticsSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DiscreteVariableStatisticsSupport, DiscreteVariableStatistics>();
    }
}
