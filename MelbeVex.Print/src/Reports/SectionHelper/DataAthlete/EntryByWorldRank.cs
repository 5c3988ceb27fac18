/*
 * Builds the entry list for one category, ordered by world rank. Entries not marked deleted are
 * sorted, and each competitor is turned into a print record by a factory-made builder, which is
 * disposed as soon as its record is built. The Factory property must be set before CreateAthletes
 * runs. An equality comparer that matches entries by competitor sits alongside.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
	[OrisCode(PrintTable.EntryByWorldRank)]
  public class EntryByWorldRank : IDataAthleteSectionCreator
  {
    private readonly Category _category;

    public ICompetitorDataAthleteFactory Factory { get; set; }

    public EntryByWorldRank(Category category)
    {
      _category = category;
    }

    public IList<dataAthlete> CreateAthletes()
    {
      var dataAthletes = new List<dataAthlete>();
      var orderedList = _category.Entries
        .Where(entry => entry.Status != EntryStatus.Deleted)
        .OrderBy(x => x.Competitor?.Statistic?.GetWorldRank(_category.Level) > 0 ? x.Competitor?.Statistic?.GetWorldRank(_category.Level) : int.MaxValue)
        .ThenBy(x => x.SortOrder)
        .ThenBy(x => x.Competitor.GetNocSortCode())
        .ThenBy(x => x.Competitor.GetName());
      int rank = 1;
      foreach (var entry in orderedList)
      {
        var competitorDataAthlete = Factory.CreateFor(entry.Competitor, _category);
        var dataAthlete = competitorDataAthlete.CreateFor();
        Factory.Dispose(competitorDataAthlete);
        // Rank holds the 1-based position in this order, not the world rank itself.
        dataAthlete.Rank = rank.ToString();
        dataAthlete.Event = _category.Name;
        dataAthletes.Add(dataAthlete);
        rank++;
      }
      return dataAthletes;
    }
  }

  public class EntryComparer : IEqualityComparer<Entry>
  {
    public bool Equals(Entry x, Entry y)
    {
      // Entries match only when both are non-null and their competitors are equal.
      return y != null && x != null && x.Competitor.Equals(y.Competitor);
    }

    public int GetHashCode(Entry obj)
    {
      return base.GetHashCode();
    }
  }
}
