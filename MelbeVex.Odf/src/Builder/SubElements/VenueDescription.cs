/*
 * Builds the venue description for a competition event. The venue name from common codes and the
 * venue code from the setting's ODF data are always filled in. Location name and code are added
 * only for DT_RESULT and DT_CUMULATIVE_RESULT messages and stay null for every other type.
 */
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.OdfHandling;

namespace MelbeVex.Odf.Builder.SubElements {
    public class VenueDescription : IVenueDescription {
        private readonly OdfMessageParameter _odfMessageParameter;

        public ICommonCodesFactory CommonCodesFactory { get; set; }
        public VenueDescription(OdfMessageParameter odfMessageParameter) {
            _odfMessageParameter = odfMessageParameter;
        }
        public venueDescriptionDataType GetVenueDescription(CompetitionEvent competitionEvent) {
            var competitionSetting = competitionEvent.CompetitionSetting;
            // Common codes are chosen by competition type, and each of the two return paths hands
            // the instance back to the factory.
            var commonCodes = CommonCodesFactory.CreateCommonCodes(competitionSetting.CompetitionType);
            // Venue is null when the competition setting has no ODF data.
            var venueDescription = new venueDescriptionDataType {
                VenueName = commonCodes.GetVenueName(),
                Venue = competitionSetting.Odf?.VenueCode,
                Location = null,
                LocationName = null,
            };
            // Every other message type leaves here with Location and LocationName still null.
            if (_odfMessageParameter.MessageType != documentTypeType.DT_RESULT &&
                _odfMessageParameter.MessageType != documentTypeType.DT_CUMULATIVE_RESULT) {
                CommonCodesFactory.Dispose(commonCodes);
                return venueDescription;
            }

            venueDescription.LocationName = commonCodes.GetLocationName();
            venueDescription.Location = commonCodes.GetLocationCode();
            CommonCodesFactory.Dispose(commonCodes);

            return venueDescription;
        }
    }
}
