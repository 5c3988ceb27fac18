/*
 * Builds athlete result arrays for a couple in a competition event: plain athlete results for team
 * entry members, and team-of-teams athlete results for team members and team-of-team members.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface ITeamOfTeamAthleteResult
	{
		athleteResultsType[] GetTeamEntryMember(Couple couple, CompetitionEvent competitionEvent);

		teamofteamsathleteResultsType[] GetTeamMember(Couple couple, CompetitionEvent competitionEvent);

		teamofteamsathleteResultsType[] GetTeamOfTeamMember(Couple couple, CompetitionEvent competitionEvent);
	}
}
