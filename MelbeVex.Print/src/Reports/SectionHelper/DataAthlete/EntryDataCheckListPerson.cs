/*
 * Builds the per-person entry check list across every category of the event, one row per athlete
 * and event. CreateAthletes clears the legend cache, then walks every entry and dispatches its
 * competitor through the visitor methods. A single gives one person, a couple gives the man and
 * the lady separately, a team visits each member, and a synchronized team adds nothing. Each
 * person row is filled from its competitor's music, world rank, points, coaches and event, and is
 * kept unless a row with the same ID, Event and Event2 already exists; the rows are then sorted
 * and numbered. The generator, person-record and legend-cache properties must be set before use.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Print.Extensions;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.AthletesForCompetitor;
using MelbeVex.Print.Reports.SectionHelper.Legend;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
	[OrisCode(PrintTable.EntryDataCheckList, PrintTable.EntryDataCheckListPresentation)]
  public class EntryDataCheckListPerson : IDataAthleteSectionCreator, ICompetitorVisitor<int, CheckListInformation>
  {
    private readonly CompetitionEvent _competitionEvent;

    public IPrintCoachesNamesGenerator CoachesNamesGenerator { get; set; }
    public IDataAthleteForPerson DataAthleteForPerson { get; set; }
    public ILegendTypeCache LegendTypeCache { get; set; }

    private readonly IList<dataAthlete> _dataAthletes = new List<dataAthlete>();

    public EntryDataCheckListPerson(CompetitionEvent competitionEvent)
    {
      _competitionEvent = competitionEvent;
    }

    public int Visit(Single single, CheckListInformation checkListInformation)
    {
      var dataAthlete = DataAthleteForPerson.CreateDataAthleteFrom(single.Person);
      ExtendWithCompetitorData(dataAthlete, single, checkListInformation);
      AddIgnoreDuplicates(dataAthlete);

      return single.Id;
    }

    public int Visit(Couple couple, CheckListInformation checkListInformation)
    {
      // Each partner gets a separate row, and both rows are filled with the couple's music, rank
      // and coach data; a missing partner is skipped.
      var man = couple.Man;
      if (man != null)
      {
        var dataAthlete = DataAthleteForPerson.CreateDataAthleteFrom(man);
        ExtendWithCompetitorData(dataAthlete, couple, checkListInformation);
        AddIgnoreDuplicates(dataAthlete);
      }

      var lady = couple.Lady;
      if (lady != null)
      {
        var dataAthlete = DataAthleteForPerson.CreateDataAthleteFrom(lady);
        ExtendWithCompetitorData(dataAthlete, couple, checkListInformation);
        AddIgnoreDuplicates(dataAthlete);
      }
      return couple.Id;
    }

    public int Visit(Team team, CheckListInformation checkListInformation)
    {
      foreach (var teamMember in team.GetTeamMembers())
      {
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
      // Clearing first means the not-available legend entry appears only when this run adds it.
      LegendTypeCache.Clear();
      foreach (var competitor in _competitionEvent.CompetitionSetting.GetAllCategories()
        .SelectMany(x => x.Entries))
      {
        var checkListInformation = new CheckListInformation
        {
          Type = competitor.Category.Type,
          Level = competitor.Category.Level,
          Name = competitor.Category.Name,
        };
        competitor.Competitor.Accept(this, checkListInformation);
      }
      
      var orderedList = _dataAthletes
        .OrderBy(x => x.NOC_Sort)
        .ThenBy(x => x.Gender)
        .ThenBy(x => x.Name)
        .ThenBy(x => x.Event)
        .ToList();

      // Rank is the 1-based position after sorting, not the world rank, which goes into ISU_Rank.
      for (int i = 0; i < orderedList.Count; i++ )
      {
        orderedList[i].Rank = (i + 1).ToString();
      }

      return orderedList;
    }

    protected static string RemoveIllegalCharacters(string music)
    {
      return  music.RemoveIllegalCharacters();
    }

    private void AddIgnoreDuplicates(dataAthlete dataAthlete)
    {
      // The key is ID plus both event fields, so one person entered in two categories gives two
      // rows, and only exact repeats are dropped.
      if (_dataAthletes.Any(x => string.Equals(x.ID, dataAthlete.ID) && string.Equals(x.Event, dataAthlete.Event) && string.Equals(x.Event2, dataAthlete.Event2)))
      {
        return;
      }
      _dataAthletes.Add(dataAthlete);
    }

    /// <summary>
    /// Joins both coach texts with a comma, the second argument first: ("A", "B") gives "B,A". If
    /// only one of them is non-empty, it is returned alone.
    /// </summary>
    private static string ConcatCoaches(string coachString, string coachPerson)
    {
      if (string.IsNullOrEmpty(coachString) && string.IsNullOrEmpty(coachPerson))
      {
        return string.Empty;
      }

      if (!string.IsNullOrEmpty(coachString) && string.IsNullOrEmpty(coachPerson))
      {
        return coachString;
      }
      
      if (string.IsNullOrEmpty(coachString) && !string.IsNullOrEmpty(coachPerson))
      {
        return coachPerson;
      }
      
      if (!string.IsNullOrEmpty(coachString) && !string.IsNullOrEmpty(coachPerson))
      {
        return coachPerson + "," + coachString;
      }

      return string.Empty;
    }

    /// <summary>
    /// Fills the music, rank, points, coach and event fields from the competitor; a null competitor
    /// leaves the row as it was built.
    /// </summary>
    private void ExtendWithCompetitorData(dataAthlete dataAthlete, Competitor competitor, CheckListInformation checkListInformation)
    {
      if (competitor == null)
      {
        return;
      }

      var type = checkListInformation.Type;
      var level = checkListInformation.Level;
      // Only the Single, Dance and Pairs category types get music, rank and coach details; every
      // other type gets empty strings.
      var isSingle = type == Category.Types.Single || type == Category.Types.Dance || type == Category.Types.Pairs;
      
      var musicGroup = AutoMapperExtensions.GetMusicGroupFromCategoryType(type);
      var shortMusic = competitor.GetShortMusic(musicGroup)?.Title;
      var freeMusic = competitor.GetFreeMusic(musicGroup)?.Title;
      // Both are null when the competitor has no statistic, and the checks below treat that like
      // any other empty value.
      var rank = competitor.Statistic?.GetWorldRank(level).ToPrintRank();
      var rankPoints = competitor.Statistic?.GetWorldRankPoints(level).ToPrintRankPoints();
      var coaches = ConcatCoaches(CoachesNamesGenerator.GetNameLongFrom(competitor), competitor.CoachesString);

      if (isSingle)
      {
        dataAthlete.Music = string.IsNullOrEmpty(shortMusic) ? "-" : RemoveIllegalCharacters(shortMusic);
        dataAthlete.Music_f = string.IsNullOrEmpty(freeMusic) ? "-" : RemoveIllegalCharacters(freeMusic);
        dataAthlete.ISU_Rank = string.IsNullOrEmpty(rank) ? "-" : rank;
        dataAthlete.ISU_Points = string.IsNullOrEmpty(rankPoints) ? "-" : rankPoints;
        dataAthlete.Coach = string.IsNullOrEmpty(coaches) ? "-" : coaches;
        // Any missing value, shown as "-", adds the information-not-available entry to the legend.
        if (string.IsNullOrEmpty(shortMusic) || string.IsNullOrEmpty(freeMusic) || string.IsNullOrEmpty(rank) || string.IsNullOrEmpty(rankPoints) || string.IsNullOrEmpty(coaches))
        {
          LegendTypeCache.AddToLegend(LegendType.InformationNotAvailable);
        }
      } else {
        dataAthlete.Music = string.Empty;
        dataAthlete.Music_f = string.Empty;
        dataAthlete.ISU_Rank = string.Empty;
        dataAthlete.ISU_Points = string.Empty;
        dataAthlete.Coach = string.Empty;
      }

      // Event takes the category name only if the competitor has at least one category entry;
      // otherwise it stays as the person record left it.
      if (competitor.EntriesInCategories.FirstOrDefault() != null)
      {
        dataAthlete.Event = checkListInformation.Name;
      }

      // Competitors in no team accreditation stop here; members get "Team Event" in Event if it is
      // empty, and otherwise in Event2.
      if (!_competitionEvent.CompetitionSetting.TeamAccreditations.Select(teamAccreditation => teamAccreditation.Key).Any(team => team.Members.Any(member => member.Key.Equals(competitor))))
      {
        return;
      }

      if (string.IsNullOrEmpty(dataAthlete.Event))
      {
        dataAthlete.Event = "Team Event";
      }
      else
      {
        dataAthlete.Event2 = "Team Event";
      }
    }
  }
}
