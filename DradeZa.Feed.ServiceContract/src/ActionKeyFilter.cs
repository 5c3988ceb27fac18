/*
 * Wraps the single key of an Action as a filter and converts both ways through the constructor,
 * ToTransport and two implicit casts, each copying only TournamentNodeId.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class ActionKeyFilter : ITransportTypeFilter<Action>
    {
        [Omg.Types.Key]
        [Omg.Types.Bound(80)]
        public System.String TournamentNodeId { get; set; } = String.Empty;

        public ActionKeyFilter() { }

        public ActionKeyFilter(Action transport)
        {
            TournamentNodeId = transport.TournamentNodeId;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Action"/> that is populated with the values from this filter. 
        /// </summary>
        public Action ToTransport()
        {
            // The new Action gets only the key, and any other field keeps what the Action
            // constructor leaves, so an Action-to-filter-to-Action round trip drops non-key data.
            Action result = new Action();
            result.TournamentNodeId = this.TournamentNodeId;
            return result;
        }

        public static implicit operator Action(ActionKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator ActionKeyFilter(Action transport)
        {
            return new ActionKeyFilter(transport);
        }
    }
}
