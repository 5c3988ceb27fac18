/*
 * Builds the athlete rows for the season-best table of one category type. CreateAthletes collects
 * every category of that type, with the newest last segment first, and passes each one to
 * CreateTeam or CreateNonTeam. Both fill the shared _resultList through the injected Factory,
 * which must be set before CreateAthletes runs. A row is added only if no earlier row has the same
 * Name, so the category handled first wins. The final list is sorted by name in multi-sport
 * competitions, and otherwise by event, nation, gender and name.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using ServiceContracts.Print;
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Print.ReportDocument;


namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete;

[OrisCode(PrintTable.competitors, PrintTable.next_season_best)]
public class NewSeasonBest : IDataAthleteSectionCreator
{
    private readonly Category _category;
    /// <summary>
    /// Rebuilt on every CreateAthletes call and appended to by both Create methods.
    /// </summary>
    private List<dataAthlete> _resultList;

    public ICompetitorDataAthleteFactory Factory { get; set; }

    public NewSeasonBest(Category category)
    {
        _category = category;
    }

    public IList<dataAthlete> CreateAthletes()
    {
        // OrderByDescending puts a null start time, meaning a category with no last segment, after
        // all dated categories, so undated categories add their rows last.
        var sortedCategories = _category.ParentEvent.CompetitionSetting.GetAllCategories()
            .Where(x => x.Type == _category.Type)
            .OrderByDescending(x => x.GetLastSegment()?.StartTime)
            .ToList();

        _resultList = [];
        foreach (var category in sortedCategories)
        {
            if (category.ParentEvent.IsTeamCompetition)
            {
                CreateTeam(category);
            }
            else
            {
                CreateNonTeam(category);
            }
        }

        return _category.ParentEvent.CompetitionSetting.IsMultiSportCompetition()
            ? _resultList.OrderBy(x => x.LastName).ThenBy(x => x.FirstName).ToList()
            : _resultList.OrderBy(x => x.Event).ThenBy(x => x.NOC_Sort).ThenBy(x => x.Gender)
                .ThenBy(x => x.LastName).ThenBy(x => x.FirstName).ToList();
    }

    private void CreateNonTeam(Category category)
    {
        // Withdrawn entries are skipped. Each remaining row comes from a short-lived helper that
        // is released straight after its row is built.
        foreach (var entry in category.Entries.Where(entry => entry.Status != EntryStatus.EntryWithdrawn))
        {
            var s = Factory.CreateFor(entry.Competitor, category);
            var item = s.CreateFor();
            Factory.Dispose(s);
            item.Event = category.Name;
            // When names repeat, the row from the category handled earlier is kept.
            if (_resultList.Count(x => x.Name == item.Name) == 0)
                _resultList.Add(item);
        }

        var rank = 1;
        var count = 1;
        var eventValue = string.Empty;
        var nocValue = string.Empty;

        // Renumbers every row collected so far in insertion order, including rows from earlier
        // categories. Rank restarts at 1 with each new Event, and NOC_Count counts nation changes
        // within that event. For example, events A,A,B with NOCs X,Y,X give ranks 1,2,1 and counts
        // 1,2,1.
        foreach (var item in _resultList)
        {
            if (item.Event != eventValue)
            {
                rank = 1;
                count = 0;
                nocValue = string.Empty;
            }

            item.Rank = rank.ToString();
            if (item.NOC != nocValue)
            {
                count++;
                nocValue = item.NOC;
            }
            item.NOC_Count = count.ToString();
            eventValue = item.Event;
            rank++;
        }
    }

    private void CreateTeam(Category category)
    {
        var counter = 1;
        // Iterates the entries of the loop category; the counter
        // gives each team its position by nation sort code.
        foreach (var entry in category.Entries.OrderBy(x => x.Competitor.GetNocSortCode()))
        {
            if (entry.Competitor is Team team)
            {
                GetTeamMember(category, team, counter);
                counter++;
            }
        }
    }

    private void GetTeamMember(Category category, Team team, int counter)
    {
        // Filters by the type of the constructor's category rather than the loop category, and
        // takes members in name order.
        var teammember = team.Members.Where(x => x.Value.ParticipationType == _category.Type).OrderBy(pair => pair.Value.Competitor.GetName());
        foreach (var member in teammember)
        {
            var s = Factory.CreateFor(member.Key, category);
            var item = s.CreateFor();
            Factory.Dispose(s);
            // Event, nation fields and rank are overwritten from the participation type and the
            // team, so they do not come from the factory row.
            item.Event = EnumUtils.GetDescription(member.Value.ParticipationType, OutputDescriptionType.Long);
            item.NOC = team.GetNocCode();
            item.NOC_Sort = team.GetNocSortCode();
            item.Nation = team.GetNation();
            item.Rank = counter.ToString();

            if (_resultList.Count(x => x.Name == item.Name) == 0)
                _resultList.Add(item);
        }
    }
}
