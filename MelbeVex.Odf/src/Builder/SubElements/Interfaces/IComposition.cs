/*
 * Builds a schema team composition for a couple within a competition event.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IComposition
	{
		teamcompositionType GetTeamMember(Couple couple, CompetitionEvent competitionEvent);
	}
}
