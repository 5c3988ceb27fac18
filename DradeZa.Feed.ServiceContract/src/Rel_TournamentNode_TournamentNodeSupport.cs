/*
 * Connects Rel_TournamentNode_TournamentNode to the DDS type system through its plugin, builds its
 * dynamic type lazily and publishes one shared support instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Tournament node to tournament node relations
    /// </summary>
    public class Rel_TournamentNode_TournamentNodeSupport : TypeSupport<Rel_TournamentNode_TournamentNode>
    {
        /// <summary>
        /// Constructing the support does not build the dynamic type; only the first read of the
        /// Lazy value does, and only once.
        /// </summary>
        public Rel_TournamentNode_TournamentNodeSupport() : base(new Rel_TournamentNode_TournamentNodePlugin(), new Lazy<DynamicType>(() => Rel_TournamentNode_TournamentNodePlugin.CreateDynamicType()))
        {
        }

        public static Rel_TournamentNode_TournamentNodeSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_TournamentNode_TournamentNodeSupport, Rel_TournamentNode_TournamentNode>();
    }
}
