/*
 * Shared shape of peer and cluster entries; Children lets a cluster hold peers, while a peer's
 * Children is empty.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Interfaces.HealthState
{
    public interface IHealthState
    {
        Healthiness HealthState { get; }
        string Name { get; }
        string ClusterName { get; }
        IEnumerable<IHealthState> Children { get; }
        bool IsUpdated { get; }
        bool IsCurrentSource { get; }
    }
}
