/*
 * Formats an Rel_VenueLocation_VenueLocation link as the venue location's display name then its
 * parent location's, joined by '-'. Both come from the venue location lookup, and a null message
 * gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class Rel_VenueLocation_VenueLocationInfo : IAdditionalInfo<Rel_VenueLocation_VenueLocation>
    {
        private readonly IAdditionalInfoRepository _repository;

        public Rel_VenueLocation_VenueLocationInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Rel_VenueLocation_VenueLocation message)
        {
            if (message == null)
            {
                return null;
            }
            var venueLocation = _repository?.GetVenueLocationDisplayName(message.VenueLocationId) ?? message.VenueLocationId;
            // Child first, then parent. Either side that does not resolve shows its raw id, for
            // example "VN-V1".
            var parentVenueLocation = _repository?.GetVenueLocationDisplayName(message.ParentVenueLocationId) ?? message.ParentVenueLocationId;
            var value = $"{venueLocation}-{parentVenueLocation}";

            return value;
        }
    }
}
