/*
 * Formats an Rel_TournamentNode_Result link as the tournament node's display name and the result's
 * display name, joined by '-'. Each id is resolved by its own lookup, and a null message gives
 * null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class Rel_TournamentNode_ResultInfo : IAdditionalInfo<Rel_TournamentNode_Result>
    {
        private readonly IAdditionalInfoRepository _repository;

        public Rel_TournamentNode_ResultInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Rel_TournamentNode_Result message)
        {
            if (message == null)
            {
                return null;
            }
            var tournamentNode = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            // An unresolved result keeps its raw id, so node N with an unmatched result R4 gives
            // "N-R4".
            var result = _repository?.GetResultDisplayName(message.ResultId) ?? message.ResultId;
            var value = $"{tournamentNode}-{result}";

            return value;
        }
    }
}
