/*
 * Declares publishing the venue locations of a competition setting in one call.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.TimingScoringFeed.Transport
{
    public interface ITransportVenueLocations
    {
        void PublishVenueLocations(CompetitionSetting competition);
    }
}
