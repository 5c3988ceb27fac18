/*
 * Publishes two venue-location records for a competition: the rink as the venue and the place as
 * the city. Common codes for the competition type supply the codes used in both ids. One string
 * fills the short, normal and long name of each record. Both records are sent in a single bulk
 * update-and-remove call.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts;
using DradeZa.Feed.ServiceContract;

namespace MelbeVex.TimingScoringFeed.Transport;

public class TransportVenueLocation(): TransportStateInfoBase(), ITransportVenueLocations
{
    /// <summary>
    /// The field is reassigned at the start of every PublishVenueLocations call and is read only
    /// there.
    /// </summary>
    private ICommonCodes _commonCodes;
    public void PublishVenueLocations(CompetitionSetting competitionSetting)
    {
        _commonCodes = CommonCodesFactory.CreateCommonCodes(competitionSetting.CompetitionType);

        // A venue code "X" gives the id "Venue.X". The city uses a "City." prefix instead, so the
        // two ids stay apart even when the codes match.
        var venueLocation = new VenueLocation
        {
            VenueLocationId = $"Venue.{_commonCodes.GetVenueCode()}",
            Type = VenueLocationTypeKind.VENUE,

            IsOutdoor = false,
            IsCompetition = false,

            Name = new BaseFormattedName
            {
                ShortName = competitionSetting.RinkName,
                Name = competitionSetting.RinkName,
                LongName = competitionSetting.RinkName
            },
        };

        var location = new VenueLocation
        {
            VenueLocationId = $"City.{_commonCodes.GetLocationCode()}",
            Type = VenueLocationTypeKind.CITY,

            IsOutdoor = false,
            IsCompetition = false,

            Name = new BaseFormattedName
            {
                ShortName = competitionSetting.Place,
                Name = competitionSetting.Place,
                LongName = competitionSetting.Place
            },
        };

        // Both records travel in one list, so they go through the same bulk call.
        BusWrapper.BulkUpdateAndRemove(new List<VenueLocation> { venueLocation, location });
    }
}
