/*
 * Connects Rel_Sport_Sport to its plugin and dynamic type, and exposes one support instance made
 * by the environment's factory.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Sport to sport relations
    /// </summary>
    public class Rel_Sport_SportSupport : TypeSupport<Rel_Sport_Sport>
    {
        public Rel_Sport_SportSupport() : base(new Rel_Sport_SportPlugin(), new Lazy<DynamicType>(() => Rel_Sport_SportPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Read-only; it is initialized once, when the class's statics are first set up.
        /// </summary>
        public static Rel_Sport_SportSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_Sport_SportSupport, Rel_Sport_Sport>();
    }
}
