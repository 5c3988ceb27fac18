/*
 * Formats a RaceInfo as tournament node name and participant name joined by '-', then ': ' and the
 * status text. Both ids are resolved through the repository, and a null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class RaceInfoInfo : IAdditionalInfo<RaceInfo>
    {
        private readonly IAdditionalInfoRepository _repository;

        public RaceInfoInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(RaceInfo message)
        {
            if (message == null)
            {
                return null;
            }
            // Each id falls back to itself when there is no repository or its lookup yields null,
            // so unresolved ids still show.
            var tournamentNoeDisplayName = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            var participantDisplayName = _repository?.GetParticipantDisplayName(message.ParticipantId) ?? message.ParticipantId;
            var statusName = message.Status.ToString();
            // Node N, participant P and status S give "N-P: S".
            var value = $"{tournamentNoeDisplayName}-{participantDisplayName}: {statusName}";

            return value;
        }
    }
}
