/*
 * Mirrors a Progress transport's key as a filter: the constructor copies TournamentNodeId in,
 * ToTransport copies it back out, and the implicit operators call those two paths.
 */
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class ProgressKeyFilter : ITransportTypeFilter<Progress>
    {
        [Omg.Types.Key]
        [Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        public ProgressKeyFilter()
        {
        }

        public ProgressKeyFilter(Progress transport)
        {
            TournamentNodeId = transport.TournamentNodeId;
        }

        /// <summary>
        /// Builds a new Progress holding only the key; its other members stay at whatever the
        /// Progress parameterless constructor gives them.
        /// </summary>
        public Progress ToTransport()
        {
            return new Progress()
            {
                TournamentNodeId = TournamentNodeId
            };
        }

        public static implicit operator Progress(ProgressKeyFilter filter) => filter.ToTransport();
        public static implicit operator ProgressKeyFilter(Progress transport) => new ProgressKeyFilter(transport);
    }
}
