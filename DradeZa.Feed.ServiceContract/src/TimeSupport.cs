/*
 * Connects Time to its plugin and to a dynamic type built on first use, and keeps one shared
 * support object.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Time
    /// </summary>
    public class TimeSupport : TypeSupport<Time>
    {
        /// <summary>
        /// An exception from CreateDynamicType surfaces when the Lazy value is read and is rethrown
        /// on later reads.
        /// </summary>
        public TimeSupport() : base(new TimePlugin(), new Lazy<DynamicType>(() => TimePlugin.CreateDynamicType()))
        {
        }

        public static TimeSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TimeSupport, Time>();
    }
}
