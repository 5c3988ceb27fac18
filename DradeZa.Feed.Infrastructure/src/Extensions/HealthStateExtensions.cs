/*
 * Flattens a tree of health states into its peer entries, going into cluster entries and skipping
 * entries of any other type.
 */
using DradeZa.Feed.Infrastructure.Interfaces.HealthState;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    public static class HealthStateExtensions
    {
        public static IEnumerable<IHealthState> GetPeers(this IEnumerable<IHealthState> source)
        {
            foreach (var item in source)
            {
                if (item is PeerHealthState peer)
                {
                    yield return peer;
                }
                else if (item is ClusterHealthState cluster)
                {
                    // The recursion reaches peers in clusters nested at any depth, and the lazy
                    // yield walks the source only as the caller enumerates.
                    foreach (var innerPeer in GetPeers(cluster.Children))
                    {
                        yield return innerPeer;
                    }
                }
            }
        }
    }
}
