/*
 * Type support for Team, combining its plugin, a lazily built dynamic type and a shared instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Team
    /// </summary>
    public class TeamSupport : TypeSupport<Team>
    {
        public TeamSupport() : base(new TeamPlugin(), new Lazy<DynamicType>(() => TeamPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Set once; the getter-only property cannot be replaced later.
        /// </summary>
        public static TeamSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TeamSupport, Team>();
    }
}
