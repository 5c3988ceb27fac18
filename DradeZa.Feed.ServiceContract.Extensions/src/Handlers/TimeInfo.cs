/*
 * Formats a Time as type id, node name and participant name joined by '-', then ': ', the running
 * time and the stopped time in parentheses. Ids are resolved through the repository, times through
 * a new AdditionalInfoHandler, and a null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class TimeInfo : IAdditionalInfo<Time>
    {
        private readonly IAdditionalInfoRepository _repository;

        public TimeInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Time message)
        {
            if (message == null)
            {
                return null;
            }
            var infoHandler = new AdditionalInfoHandler(_repository);
            // Each id falls back to itself when there is no repository or its lookup yields null.
            var tournamentNoeDisplayName = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            var participantDisplayName = _repository?.GetParticipantDisplayName(message.ParticipantId) ?? message.ParticipantId;
            var runningTime = infoHandler.GetDisplayName(message.RunningTime);
            var stoppedTime = infoHandler.GetDisplayName(message.StoppedTime);
            // Type T, node N, participant P, running time A and stopped time B give "T-N-P: A
            // (B)". A null stopped rendering leaves "()".
            var value = $"{message.TypeId}-{tournamentNoeDisplayName}-{participantDisplayName}: {runningTime} ({stoppedTime})";

            return value;
        }
    }
}
