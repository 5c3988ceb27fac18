/*
 * Labels a FalseStart as tournament node name, participant name and Sanction, each id translated
 * through the repository when one is present.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class FalseStartInfo : IAdditionalInfo<FalseStart>
    {
        private readonly IAdditionalInfoRepository _repository;
        public FalseStartInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(FalseStart message)
        {
            if (message == null)
            {
                return null;
            }

            // Either lookup falls back to the raw id when there is no repository or it returns
            // null, e.g. ids "N1" and "P7" with Sanction "S" give "N1-P7: S".
            var tournamentNodeName = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            var participantName = _repository?.GetParticipantDisplayName(message.ParticipantId) ?? message.ParticipantId;

            //default
            var displayName = tournamentNodeName + "-" + participantName + ": " + message.Sanction;
            return displayName;
        }

    }
}
