/*
 * Type support tying StfTime to its plugin and to a dynamic type created only when needed, with
 * one shared instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// STF time
    /// </summary>
    public class StfTimeSupport : TypeSupport<StfTime>
    {
        /// <summary>
        /// In its default thread-safety mode, Lazy runs the delegate at most once.
        /// </summary>
        public StfTimeSupport() : base(new StfTimePlugin(), new Lazy<DynamicType>(() => StfTimePlugin.CreateDynamicType()))
        {
        }

        public static StfTimeSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<StfTimeSupport, StfTime>();
    }
}
