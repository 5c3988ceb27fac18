/*
 * Binds Rel_TournamentNode_Result to its plugin and to a dynamic type created on first use, and
 * holds one shared support object.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Tournament node to result relations
    /// </summary>
    public class Rel_TournamentNode_ResultSupport : TypeSupport<Rel_TournamentNode_Result>
    {
        /// <summary>
        /// An exception from CreateDynamicType is raised on the first read of the Lazy value, not
        /// in this constructor, and is cached and rethrown on later reads.
        /// </summary>
        public Rel_TournamentNode_ResultSupport() : base(new Rel_TournamentNode_ResultPlugin(), new Lazy<DynamicType>(() => Rel_TournamentNode_ResultPlugin.CreateDynamicType()))
        {
        }

        public static Rel_TournamentNode_ResultSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_TournamentNode_ResultSupport, Rel_TournamentNode_Result>();
    }
}
