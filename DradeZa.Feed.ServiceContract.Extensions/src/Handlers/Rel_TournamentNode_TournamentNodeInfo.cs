/*
 * Formats an Rel_TournamentNode_TournamentNode link as the node's display name then its parent
 * node's, joined by '-'. Both sides use the tournament node lookup, and a null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class Rel_TournamentNode_TournamentNodeInfo : IAdditionalInfo<Rel_TournamentNode_TournamentNode>
    {
        private readonly IAdditionalInfoRepository _repository;

        public Rel_TournamentNode_TournamentNodeInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Rel_TournamentNode_TournamentNode message)
        {
            if (message == null)
            {
                return null;
            }
            var tournamentNode = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            // The parent is resolved by the same lookup as the child and comes second. An
            // unresolved parent shows its raw id, for example "N-T8".
            var parentTournamentNode = _repository?.GetTournamentNodeDisplayName(message.ParentTournamentNodeId) ?? message.ParentTournamentNodeId;
            var value = $"{tournamentNode}-{parentTournamentNode}";

            return value;
        }
    }
}
