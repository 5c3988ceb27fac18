/*
 * Connects WindDirection to its plugin and to a lazily created dynamic type, and holds one shared
 * support instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Wind direction
    /// </summary>
    public class WindDirectionSupport : TypeSupport<WindDirection>
    {
        public WindDirectionSupport() : base(new WindDirectionPlugin(), new Lazy<DynamicType>(() => WindDirectionPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Depends on ServiceEnvironment.Instance being ready at type initialization; a failure
        /// makes later access throw TypeInitializationException.
        /// </summary>
        public static WindDirectionSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<WindDirectionSupport, WindDirection>();
    }
}
