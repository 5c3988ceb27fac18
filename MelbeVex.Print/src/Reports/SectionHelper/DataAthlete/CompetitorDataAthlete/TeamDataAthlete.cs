/*
 * Builds the print row for a team from the team's own club, nation and name data, with no person
 * lookup and no injected helpers; the team name goes into Name, LastName and FirstName alike.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete
{
    public class TeamDataAthlete : CompetitorDataAthlete, ICompetitorDataAthlete
    {
        private readonly Team _team;

        public TeamDataAthlete(Team competitor)
        {
            _team = competitor;
        }

        public override dataAthlete CreateFor()
        {
            return new dataAthlete
            {
                ID = _team.Id.ToString(),
                Club = _team.Club?.Name,
                ClubShort = _team.Club?.ShortName,
                Nation = _team.GetNation(),
                NOC = _team.GetNocCode(),
                NOC_Sort = _team.GetNocSortCode(),
                Name = _team.GetName(),
                LastName =_team.GetName(),
                FirstName = _team.GetName(),
            };
        }
    }
}
