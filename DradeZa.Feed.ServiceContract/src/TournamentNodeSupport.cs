/*
 * Type support for TournamentNode, pairing its plugin with a deferred dynamic type and exposing
 * one instance from the environment's factory.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Tournament node
    /// </summary>
    public class TournamentNodeSupport : TypeSupport<TournamentNode>
    {
        /// <summary>
        /// Each new support object gets its own plugin and its own Lazy; only Instance is shared.
        /// </summary>
        public TournamentNodeSupport() : base(new TournamentNodePlugin(), new Lazy<DynamicType>(() => TournamentNodePlugin.CreateDynamicType()))
        {
        }

        public static TournamentNodeSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TournamentNodeSupport, TournamentNode>();
    }
}
