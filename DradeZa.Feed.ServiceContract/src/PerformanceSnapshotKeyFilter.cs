/*
 * Composite-key filter for PerformanceSnapshot: TournamentNodeId and PerformanceSnapshotId are
 * both Key fields, bounded at 80 and 40. Building from a snapshot and calling ToTransport copy
 * both keys, and the implicit operators delegate to them.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class PerformanceSnapshotKeyFilter: ITransportTypeFilter<PerformanceSnapshot>
    {
        [Key]
        [Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        [Key]
        [Bound(40)]
        public string PerformanceSnapshotId { get; set; } = string.Empty;


        public PerformanceSnapshotKeyFilter() { }

        /// <summary>
        /// Throws NullReferenceException on a null snapshot, so the implicit cast from a null
        /// PerformanceSnapshot fails as well.
        /// </summary>
        public PerformanceSnapshotKeyFilter(PerformanceSnapshot transport)
        {
            TournamentNodeId = transport.TournamentNodeId;
            PerformanceSnapshotId = transport.PerformanceSnapshotId;
        }

        public PerformanceSnapshot ToTransport()
        {
            PerformanceSnapshot transport = new PerformanceSnapshot();
            transport.TournamentNodeId = TournamentNodeId;
            transport.PerformanceSnapshotId = PerformanceSnapshotId;
            return transport;
        }

        /// <summary>
        /// A null filter throws here, because ToTransport is called on it.
        /// </summary>
        public static implicit operator PerformanceSnapshot (PerformanceSnapshotKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator PerformanceSnapshotKeyFilter (PerformanceSnapshot transport)
        {
            return new PerformanceSnapshotKeyFilter(transport);
        }

    }
}
