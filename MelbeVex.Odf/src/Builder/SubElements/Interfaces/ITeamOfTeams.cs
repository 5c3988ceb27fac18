/*
 * Builds a schema team-of-teams composition for a couple at a given order within the competition
 * setting.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface ITeamOfTeams
	{
		teamofteamscompositionType CreateTeam(Couple couple, int order, CompetitionSetting competitionSetting);
	}
}
