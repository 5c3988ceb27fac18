/*
 * Formats an Rel_TournamentNode_Sport link as the tournament node's display name and the sport's
 * display name, joined by '-'. Both ids are resolved through the repository, and a null message
 * gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class Rel_TournamentNode_SportInfo : IAdditionalInfo<Rel_TournamentNode_Sport>
    {
        private readonly IAdditionalInfoRepository _repository;

        public Rel_TournamentNode_SportInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Rel_TournamentNode_Sport message)
        {
            if (message == null)
            {
                return null;
            }
            var tournamentNode = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            // The sport falls back to its raw id when there is no repository or no match, for
            // example "N-S5".
            var sport = _repository?.GetSportDisplayName(message.SportId) ?? message.SportId;
            var value = $"{tournamentNode}-{sport}";

            return value;
        }
    }
}
