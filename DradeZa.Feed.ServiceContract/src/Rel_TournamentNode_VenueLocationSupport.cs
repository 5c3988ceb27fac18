/*
 * Provides Rel_TournamentNode_VenueLocation type support made of a plugin, a dynamic type built on
 * demand and a static shared instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Tournament node to venue location relations
    /// </summary>
    public class Rel_TournamentNode_VenueLocationSupport : TypeSupport<Rel_TournamentNode_VenueLocation>
    {
        public Rel_TournamentNode_VenueLocationSupport() : base(new Rel_TournamentNode_VenueLocationPlugin(), new Lazy<DynamicType>(() => Rel_TournamentNode_VenueLocationPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Initialized once from the environment and never reassigned, since the property has no
        /// setter.
        /// </summary>
        public static Rel_TournamentNode_VenueLocationSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_TournamentNode_VenueLocationSupport, Rel_TournamentNode_VenueLocation>();
    }
}
