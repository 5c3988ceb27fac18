/*
 * Health record for one peer. Its identity is fixed when it is built, while its state and source
 * flag change through SetState and SetClusterSource.
 */
using EnsureThat;
using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Feed.Infrastructure.Interfaces.HealthState
{
    internal class PeerHealthState : IHealthState
    {
        public PeerHealthState(string id, string name, string clusterName, bool isChanged)
        {
            EnsureArg.IsNotNullOrEmpty(id);
            EnsureArg.IsNotNullOrEmpty(name);
            Id = id;
            Name = name;
            // clusterName isn't validated, so unlike id and name it may be null or empty.
            ClusterName = clusterName;
            IsUpdated = isChanged;
        }

        public void SetState(Healthiness healthiness)
        {
            HealthState = healthiness;
        }

        /// <summary>
        /// Marks this peer as its cluster's current source and sets it HEALTHY. Nothing clears the
        /// flag, and a later SetState can still change the state.
        /// </summary>
        public void SetClusterSource()
        {
            IsCurrentSource = true;
            HealthState = Healthiness.HEALTHY;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public string ClusterName { get; private set; }

        public IEnumerable<IHealthState> Children => Enumerable.Empty<IHealthState>();

        /// <summary>
        /// Starts at default(Healthiness), which is 0 and matches no named member.
        /// </summary>
        public Healthiness HealthState { get; private set; }
        public bool IsCurrentSource { get; private set; }

        public bool IsUpdated { get; private set; }
    }
}
