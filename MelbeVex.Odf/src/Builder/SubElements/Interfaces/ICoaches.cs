/*
 * Builds schema coach entries for one competitor within a given competition event and returns them
 * as an array.
 */
using MelbeVex.Odf.Schema;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface ICoaches
	{
		coachType[] GetCoaches(Infrastructure.DomainModel.Athletes.Competitor competitor, CompetitionEvent competitionEvent);
	}
}
