/*
 * Formats an Rel_TournamentNode_VenueLocation link as the tournament node's display name and the
 * venue location's display name, joined by '-'. Each id is looked up separately, and a null
 * message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class Rel_TournamentNode_VenueLocationInfo : IAdditionalInfo<Rel_TournamentNode_VenueLocation>
    {
        private readonly IAdditionalInfoRepository _repository;

        public Rel_TournamentNode_VenueLocationInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Rel_TournamentNode_VenueLocation message)
        {
            if (message == null)
            {
                return null;
            }
            var tournamentNode = _repository?.GetTournamentNodeDisplayName(message.TournamentNodeId) ?? message.TournamentNodeId;
            // The venue location falls back to its raw id when there is no repository or the
            // lookup yields null, for example "N-V2".
            var venueLocation = _repository?.GetVenueLocationDisplayName(message.VenueLocationId) ?? message.VenueLocationId;
            var value = $"{tournamentNode}-{venueLocation}";

            return value;
        }
    }
}
