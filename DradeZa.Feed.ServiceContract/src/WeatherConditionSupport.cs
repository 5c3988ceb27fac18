/*
 * Binds WeatherCondition to its plugin and to a dynamic type made on demand, and exposes one
 * shared support object.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Weather condition
    /// </summary>
    public class WeatherConditionSupport : TypeSupport<WeatherCondition>
    {
        /// <summary>
        /// The delegate takes no arguments and runs at most once for each Lazy.
        /// </summary>
        public WeatherConditionSupport() : base(new WeatherConditionPlugin(), new Lazy<DynamicType>(() => WeatherConditionPlugin.CreateDynamicType()))
        {
        }

        public static WeatherConditionSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<WeatherConditionSupport, WeatherCondition>();
    }
}
