/*
 * Binds StartLight to its plugin and to a lazily built dynamic type, and exposes a shared support
 * instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Start light.
    /// </summary>
    public class StartLightSupport : TypeSupport<StartLight>
    {
        /// <summary>
        /// Only the plugin is created here; CreateDynamicType waits until the type is first
        /// requested.
        /// </summary>
        public StartLightSupport() : base(new StartLightPlugin(), new Lazy<DynamicType>(() => StartLightPlugin.CreateDynamicType()))
        {
        }

        public static StartLightSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<StartLightSupport, StartLight>();
    }
}
