/*
 * Formats a Registration as node and participant names, then ': ' and the role name, bib and
 * status name joined by '-'. All three ids are resolved through the repository, and a null message
 * gives null.
 */
using System;

using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class RegistrationInfo : IAdditionalInfo<Registration>
    {
        private readonly IAdditionalInfoRepository _repository;

        public RegistrationInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Registration message)
        {
            if (message == null)
            {
                return null;
            }

            // Each id falls back to the raw id when there is no repository or its lookup yields
            // null.
            var tournamentNoeDisplayName = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            var participantDisplayName = _repository?.GetParticipantDisplayName(message.ParticipantId) ?? message.ParticipantId;
            var registrationRoleDisplayName = _repository?.GetRegistrationRoleDisplayName(message.RegistrationRoleId) ?? message.RegistrationRoleId;
            // Enum.GetName returns null for a status value with no named member, which leaves the
            // last segment empty. For example, "N-P: R-12-" in place of "N-P: R-12-S".
            var value = $"{tournamentNoeDisplayName}-{participantDisplayName}: {registrationRoleDisplayName}-{message.Bib}-{Enum.GetName(typeof(RegistrationStatusKind), message.Status)}";

            return value;
        }
    }
}
