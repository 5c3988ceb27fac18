/*
 * Identifies a FalseStart by TournamentNodeId together with ParticipantId, both marked as keys,
 * and converts between this filter and FalseStart by copying just those two strings either way.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class FalseStartKeyFilter : ITransportTypeFilter<FalseStart>
    {
        /// <summary>
        /// Bound is 80 here, against 40 for ParticipantId.
        /// </summary>
        [Omg.Types.KeyAttribute()]
        [Omg.Types.BoundAttribute(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        [Omg.Types.KeyAttribute()]
        [Omg.Types.BoundAttribute(40)]
        public string ParticipantId { get; set; } = string.Empty;

        public FalseStartKeyFilter()
        {
        }

        /// <summary>
        /// Example: a FalseStart with node "n1" and participant "p7" yields a filter with exactly
        /// those values, and ToTransport then returns a FalseStart with the same two and defaults
        /// elsewhere.
        /// </summary>
        public FalseStartKeyFilter(FalseStart transport)
        {
            this.TournamentNodeId = transport.TournamentNodeId;
            this.ParticipantId = transport.ParticipantId;
        }

        public FalseStart ToTransport()
        {
            var transport = new FalseStart();

            transport.TournamentNodeId = this.TournamentNodeId;
            transport.ParticipantId = this.ParticipantId;

            return transport;
        }

        public static implicit operator FalseStart(FalseStartKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator FalseStartKeyFilter(FalseStart transport)
        {
            return new FalseStartKeyFilter(transport);
        }
    }
}
