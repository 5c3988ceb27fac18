/*
 * Carries the key of a PlayByPlay transport as a filter object, copying TournamentNodeId in both
 * directions; the implicit operators let a filter and a PlayByPlay stand in for one another.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class PlayByPlayKeyFilter : ITransportTypeFilter<PlayByPlay>
    {
        [Omg.Types.Key]
        [Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        public PlayByPlayKeyFilter()
        {
        }

        /// <summary>
        /// Reading transport.TournamentNodeId means a null PlayByPlay, including one passed through
        /// the implicit conversion, throws NullReferenceException.
        /// </summary>
        public PlayByPlayKeyFilter(PlayByPlay transport)
        {
            TournamentNodeId = transport.TournamentNodeId;
        }

        public PlayByPlay ToTransport()
        {
            return new PlayByPlay()
            {
                TournamentNodeId = TournamentNodeId
            };
        }

        public static implicit operator PlayByPlay(PlayByPlayKeyFilter filter) => filter.ToTransport();
        public static implicit operator PlayByPlayKeyFilter(PlayByPlay transport) => new PlayByPlayKeyFilter(transport);
    }
}
