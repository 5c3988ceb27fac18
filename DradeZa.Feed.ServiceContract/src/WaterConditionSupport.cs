/*
 * Type support for WaterCondition, linking its plugin with a lazily built dynamic type and one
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
    /// Water condition
    /// </summary>
    public class WaterConditionSupport : TypeSupport<WaterCondition>
    {
        public WaterConditionSupport() : base(new WaterConditionPlugin(), new Lazy<DynamicType>(() => WaterConditionPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Created by the environment's factory during type initialization; a failure there leaves
        /// the class unusable.
        /// </summary>
        public static WaterConditionSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<WaterConditionSupport, WaterCondition>();
    }
}
