/*
 * Keys a Performance by two Key fields, TournamentNodeId and ItemId, so the filter matches on the
 * pair. Conversions in both directions copy exactly these two fields, through the constructor or
 * ToTransport.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class PerformanceKeyFilter: ITransportTypeFilter<Performance>
    {
        [Key]
        [Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        [Key]
        [Bound(80)]
        public string ItemId { get; set; } = string.Empty;


        public PerformanceKeyFilter() { }

        public PerformanceKeyFilter(Performance transport)
        {
            TournamentNodeId = transport.TournamentNodeId;
            ItemId = transport.ItemId;
        }


        public Performance ToTransport()
        {
            Performance transport = new Performance();
            transport.TournamentNodeId = TournamentNodeId;
            transport.ItemId = ItemId;
            return transport;
        }

        public static implicit operator Performance (PerformanceKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator PerformanceKeyFilter (Performance transport)
        {
            return new PerformanceKeyFilter(transport);
        }

    }
}
