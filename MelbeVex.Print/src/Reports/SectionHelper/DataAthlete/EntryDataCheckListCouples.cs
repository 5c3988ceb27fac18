/*
 * Builds the couples check list across every category of the event. CreateAthletes sends each
 * entry's competitor through the visitor methods with that entry's category type, level and name.
 * Couples produce a print record, teams pass each member's competitor back through the same
 * visitor, and singles and synchronized teams add nothing. Records collect in a list held on the
 * instance and come back sorted by NOC sort code, gender, name and event. The
 * CompetitorDataAthleteFactory property must be set before use.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
	[OrisCode(PrintTable.EntryDataCheckListCouples)]
  public class EntryDataCheckListCouples : IDataAthleteSectionCreator, ICompetitorVisitor<int, CheckListInformation>
  {
    private readonly CompetitionEvent _competitionEvent;

    public ICompetitorDataAthleteFactory CompetitorDataAthleteFactory { get; set; }
    private readonly IList<dataAthlete> _dataAthletes = new List<dataAthlete>();

    public EntryDataCheckListCouples(CompetitionEvent competitionEvent)
    {
      _competitionEvent = competitionEvent;
    }

    public int Visit(Single single, CheckListInformation checkListInformation)
    {
      return -1;
    }

    public int Visit(Couple couple, CheckListInformation checkListInformation)
    {
      var dataAthlete = GetDataAthlete(couple, checkListInformation);
      // Only ID is compared, so a couple entered in two categories keeps just its first record and
      // that record's Event.
      if (!_dataAthletes.Any(x => x.ID.Equals(dataAthlete.ID)))
      {
        _dataAthletes.Add(dataAthlete);
      }

      return couple.Id;
    }

    public int Visit(Team team, CheckListInformation checkListInformation)
    {
      foreach (var teamMember in team.GetTeamMembers())
      {
        // Members that are couples are added under the team's category information; other member
        // types return -1 and add nothing.
        teamMember.Competitor.Accept(this, checkListInformation);
      }
      return team.Id;
    }

    public int Visit(SynchronizedTeam synchronizedTeam, CheckListInformation checkListInformation)
    {
      return -1;
    }
    
    public IList<dataAthlete> CreateAthletes()
    {
      foreach (var competitor in _competitionEvent.CompetitionSetting.GetAllCategories()
        .SelectMany(x => x.Entries)
        .ToList())
      {
        var checkListInformation = new CheckListInformation 
        {
          Type = competitor.Category.Type, 
          Level = competitor.Category.Level, 
          Name = competitor.Category.Name,
        };
        competitor.Competitor.Accept(this, checkListInformation);
      }

      return _dataAthletes
        .OrderBy(x => x.NOC_Sort)
        .ThenBy(x => x.Gender)
        .ThenBy(x => x.Name)
        .ThenBy(x => x.Event)
        .ToList();
    }

    private dataAthlete GetDataAthlete(Competitor competitor, CheckListInformation checkListInformation)
    {
      var competitorDataAthlete = CompetitorDataAthleteFactory.CreateFor(competitor,
        new Category(_competitionEvent, checkListInformation.Type) {Level = checkListInformation.Level});

      var dataAthlete = competitorDataAthlete.CreateFor();
      CompetitorDataAthleteFactory.Dispose(competitorDataAthlete);

      dataAthlete.Event = checkListInformation.Name;

      // Membership in any team accreditation marks the record as a team event, in Event if it is
      // still empty and otherwise in Event2; the loop stops at the first match.
      foreach (var teamAccreditation in _competitionEvent.CompetitionSetting.TeamAccreditations)
      {
        if (teamAccreditation.Key.Members.Any(member => member.Key.Equals(competitor)))
        {
          if (string.IsNullOrEmpty(dataAthlete.Event))
          {
            dataAthlete.Event = "Team Event";
          } else {
            dataAthlete.Event2 = "Team Event";
          }
          break;
        }
      }
      
      return dataAthlete;
    }
  }
}
