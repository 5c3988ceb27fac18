/*
 * Folds a non-empty set of peers into one cluster state, computed once in the constructor. Later
 * SetState calls on those peers don't change this HealthState or IsUpdated.
 */
using EnsureThat;
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Interfaces.HealthState
{
    internal class ClusterHealthState : IHealthState
    {
        public ClusterHealthState(string clusterName, params PeerHealthState[] peers)
        {
            EnsureArg.IsNotNullOrEmpty(clusterName);
            EnsureArg.IsNotNull(peers);
            // Because HasItems rejects an empty array, a cluster always has at least one child.
            EnsureArg.HasItems(peers);
            Name = clusterName;
            Children = peers;
            HealthState = CalculateClusterHealthiness(peers);
            IsUpdated = peers.Any(p => p.IsUpdated);
        }

        private Healthiness CalculateClusterHealthiness(PeerHealthState[] children)
        {
            // The rules apply in order. No current-source peer gives UNHEALTHY. All peers HEALTHY
            // gives HEALTHY, and all UNKNOWN gives UNKNOWN. A HEALTHY source with any peer not
            // HEALTHY gives HEALTHY|DISTURBED, which is 4|256 = 260. Anything else gives
            // UNHEALTHY.
            var currentSourceChild = children?.FirstOrDefault(x => x.IsCurrentSource);

            if (currentSourceChild == null)
            {
                return Healthiness.UNHEALTHY;
            }

            if (children.All(x => x.HealthState == Healthiness.HEALTHY))
            {
                return Healthiness.HEALTHY;
            }

            if (children.All(x => x.HealthState == Healthiness.UNKNOWN))
            {
                return Healthiness.UNKNOWN;
            }

            // Reaching this line means at least one peer isn't HEALTHY, so the result depends on
            // the source peer's state.
            if (children.Any(x => x.HealthState != Healthiness.HEALTHY) && currentSourceChild.HealthState == Healthiness.HEALTHY)
            {
                return Healthiness.HEALTHY | Healthiness.DISTURBED;
            }

            return Healthiness.UNHEALTHY;
        }

        public Healthiness HealthState { get; }

        public string Name { get; }

        public IEnumerable<IHealthState> Children { get; }

        public bool IsUpdated { get; }

        /// <summary>
        /// A cluster is never a source, and ClusterName mirrors Name.
        /// </summary>
        public bool IsCurrentSource => false;

        public string ClusterName => Name;
    }
}
