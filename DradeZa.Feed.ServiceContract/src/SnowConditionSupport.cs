/*
 * Registers SnowCondition with the DDS layer through its plugin and holds one support instance
 * made by the environment's factory.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Snow condition
    /// </summary>
    public class SnowConditionSupport : TypeSupport<SnowCondition>
    {
        /// <summary>
        /// The dynamic type is built on the first read of the Lazy and then reused.
        /// </summary>
        public SnowConditionSupport() : base(new SnowConditionPlugin(), new Lazy<DynamicType>(() => SnowConditionPlugin.CreateDynamicType()))
        {
        }

        public static SnowConditionSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SnowConditionSupport, SnowCondition>();
    }
}
