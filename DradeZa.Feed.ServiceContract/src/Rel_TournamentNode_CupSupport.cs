/*
 * Supplies Rel_TournamentNode_Cup type support to the DDS layer through its plugin, a lazily built
 * dynamic type and a static shared instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Tournament node to cup relations
    /// </summary>
    public class Rel_TournamentNode_CupSupport : TypeSupport<Rel_TournamentNode_Cup>
    {
        public Rel_TournamentNode_CupSupport() : base(new Rel_TournamentNode_CupPlugin(), new Lazy<DynamicType>(() => Rel_TournamentNode_CupPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// A failure in the factory call shows up as TypeInitializationException on first use of
        /// the class.
        /// </summary>
        public static Rel_TournamentNode_CupSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_TournamentNode_CupSupport, Rel_TournamentNode_Cup>();
    }
}
