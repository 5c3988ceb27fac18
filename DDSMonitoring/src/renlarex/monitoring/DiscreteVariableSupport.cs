/*
 * Type support for DiscreteVariable. It combines a DiscreteVariablePlugin with a public Int64
 * alias type built on first use, and exposes one shared Instance from the TypeSupportFactory.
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
    /// Platform-independent type-support class for renlarex.monitoring.DiscreteVariable
    ///
    public class DiscreteVariableSupport : TypeSupport<DiscreteVariable> {
        /// <summary>
        /// The public type is wrapped in Lazy, while the plugin builds its private copy at once.
        /// </summary>
        public DiscreteVariableSupport() : base (new DiscreteVariablePlugin(), new Lazy<DynamicType>(() => DiscreteVariablePlugin.CreateDynamicType(isPublic: true))) 
        { }
        /// <summary>
        /// DiscreteVariableStatisticsPlugin calls this Instance to type its minimum and maximum
        /// members.
        /// </summary>
        public static renlarex.monitoring.DiscreteVariableSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DiscreteVariableSupport, DiscreteVariable>();
    }
}
