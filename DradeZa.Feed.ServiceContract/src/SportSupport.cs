/*
 * Type support for Sport: a plugin, a deferred dynamic type and one shared instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Sport
    /// </summary>
    public class SportSupport : TypeSupport<Sport>
    {
        public SportSupport() : base(new SportPlugin(), new Lazy<DynamicType>(() => SportPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// A factory failure here makes every later access throw TypeInitializationException.
        /// </summary>
        public static SportSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SportSupport, Sport>();
    }
}
