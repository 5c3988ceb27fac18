/*
 * Type support for Weather, made of its plugin, a deferred dynamic type and one shared instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Weather
    /// </summary>
    public class WeatherSupport : TypeSupport<Weather>
    {
        public WeatherSupport() : base(new WeatherPlugin(), new Lazy<DynamicType>(() => WeatherPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Initialized once, when the class's statics are first set up.
        /// </summary>
        public static WeatherSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<WeatherSupport, Weather>();
    }
}
