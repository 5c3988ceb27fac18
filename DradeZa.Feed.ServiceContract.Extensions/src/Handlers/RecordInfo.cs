/*
 * Formats a Record as its record type id, node name and participant name joined by '-', then ': '
 * and its performance. The node and participant ids are resolved through the repository, and a
 * null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class RecordInfo : IAdditionalInfo<Record>
    {
        private readonly IAdditionalInfoRepository _repository;

        public RecordInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Record message)
        {
            if (message == null)
            {
                return null;
            }
            // Unresolved ids, whether from no repository or a null lookup result, appear as
            // themselves. The record type id is never looked up.
            var tournamentNoeDisplayName = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            var participantDisplayName = _repository?.GetParticipantDisplayName(message.ParticipantId) ?? message.ParticipantId;
            // Type T, node N, participant P and performance X give "T-N-P: X".
            var value = $"{message.RecordTypeId}-{tournamentNoeDisplayName}-{participantDisplayName}: {message.Performance}";

            return value;
        }
    }
}
