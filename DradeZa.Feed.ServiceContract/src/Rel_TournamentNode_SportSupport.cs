/*
 * Type support for Rel_TournamentNode_Sport: its plugin, a deferred dynamic type and one instance
 * from the environment's factory.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Tournament node to sport relations
    /// </summary>
    public class Rel_TournamentNode_SportSupport : TypeSupport<Rel_TournamentNode_Sport>
    {
        public Rel_TournamentNode_SportSupport() : base(new Rel_TournamentNode_SportPlugin(), new Lazy<DynamicType>(() => Rel_TournamentNode_SportPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Shared instance, created once; the property has no setter.
        /// </summary>
        public static Rel_TournamentNode_SportSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_TournamentNode_SportSupport, Rel_TournamentNode_Sport>();
    }
}
