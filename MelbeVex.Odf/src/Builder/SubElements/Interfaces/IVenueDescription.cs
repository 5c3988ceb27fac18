/*
 * Builds the schema venue description for a competition event.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IVenueDescription
	{
		venueDescriptionDataType GetVenueDescription(CompetitionEvent competitionEvent);
	}
}
