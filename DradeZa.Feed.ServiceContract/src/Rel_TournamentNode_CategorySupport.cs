/*
 * Type support for Rel_TournamentNode_Category, pairing the plugin with a dynamic type built only
 * when first needed and keeping one shared instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Tournament node to category relations
    /// </summary>
    public class Rel_TournamentNode_CategorySupport : TypeSupport<Rel_TournamentNode_Category>
    {
        /// <summary>
        /// The delegate passes no arguments, so CreateDynamicType runs with whatever defaults it
        /// declares.
        /// </summary>
        public Rel_TournamentNode_CategorySupport() : base(new Rel_TournamentNode_CategoryPlugin(), new Lazy<DynamicType>(() => Rel_TournamentNode_CategoryPlugin.CreateDynamicType()))
        {
        }

        public static Rel_TournamentNode_CategorySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_TournamentNode_CategorySupport, Rel_TournamentNode_Category>();
    }
}
