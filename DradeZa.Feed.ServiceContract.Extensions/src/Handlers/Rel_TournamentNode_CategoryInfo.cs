/*
 * Formats an Rel_TournamentNode_Category link as the tournament node's display name and the
 * category's display name, joined by '-'. Each id goes through its own repository lookup, and a
 * null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class Rel_TournamentNode_CategoryInfo : IAdditionalInfo<Rel_TournamentNode_Category>
    {
        private readonly IAdditionalInfoRepository _repository;

        public Rel_TournamentNode_CategoryInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Rel_TournamentNode_Category message)
        {
            if (message == null)
            {
                return null;
            }
            var tournamentNode = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            // Each side falls back to its raw id when there is no repository or the lookup yields
            // null. For example, "N-C3" when only the node resolves.
            var category = _repository?.GetCategoryDisplayName(message.CategoryId) ?? message.CategoryId;
            var value = $"{tournamentNode}-{category}";

            return value;
        }
    }
}
