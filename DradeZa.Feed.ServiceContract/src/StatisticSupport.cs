/*
 * Provides Statistic type support through its plugin, a dynamic type built on demand and one
 * static instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Statistic
    /// </summary>
    public class StatisticSupport : TypeSupport<Statistic>
    {
        public StatisticSupport() : base(new StatisticPlugin(), new Lazy<DynamicType>(() => StatisticPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Needs ServiceEnvironment.Instance to be available when the class is first initialized.
        /// </summary>
        public static StatisticSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<StatisticSupport, Statistic>();
    }
}
