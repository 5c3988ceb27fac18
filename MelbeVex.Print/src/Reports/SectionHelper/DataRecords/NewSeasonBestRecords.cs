/*
 * Collects rows for competitors who set a new season best, looking at every category of the
 * competition with the same type as this one, not only this category. Categories are handled
 * newest first by the start time of their last segment. Rows are keyed by competitor name, so
 * results from several categories merge into one row. Each helper skips a column that already
 * holds a value other than "-", so the most recent category's numbers win. The dictionary is
 * rebuilt on every call and returned sorted by name.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Linq;
using ServiceContracts.Print;
using MelbeVex.Print.ReportDocument;
using System.Collections.Generic;
using System.Globalization;
using MelbeVex.Print.Installer;

namespace MelbeVex.Print.Reports.SectionHelper.DataRecords
{
  [OrisCode(PrintTable.SaisonBestErmittlung)]
  public class NewSeasonBestRecords : IDataRecordsCreator
  {
    private readonly Category _category;
    /// <summary>
    /// Keyed by GetName, not by ID, so two competitors with the same name share one row.
    /// </summary>
    private Dictionary<string, dataRecords> _recordDictionary;
    public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }
    public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

    #region Constructors

    public NewSeasonBestRecords(Segment segment)
    {
      _category = segment.ParentCategory;
    }

    public NewSeasonBestRecords(Category category)
    {
      _category = category;
    }

    #endregion Constructors

    #region Public Methods

    public IList<dataRecords> CreateDataRecords()
    {
      // E.g. with two categories whose last segments start at 10:00 and 14:00, the 14:00 one is
      // handled first, and its new bests block overwrites from the 10:00 one.
      var categories = _category.ParentEvent.CompetitionSetting.GetAllCategories()
        .Where(x => x.Type == _category.Type).OrderByDescending(x => x.GetLastSegment()?.StartTime)
        .ToList();

      _recordDictionary = new Dictionary<string, dataRecords>();

      foreach (var curCategory in categories)
      {
        if (curCategory.ParentEvent.IsTeamCompetition)
        {
          // A fresh segment calculator is made for each team category and handed back to the
          // factory before the next category.
          var segmentRankingCalc = SegmentRankingCalcFactory.Create();
          CreateShortSegmentTeamResult(segmentRankingCalc, curCategory);
          CreateFreeSegmentTeamResult(segmentRankingCalc, curCategory);
          SegmentRankingCalcFactory.Dispose(segmentRankingCalc);
        }
        else
        {
          CreateNonTeamRecordList(curCategory);
        }
      }

      return _recordDictionary.OrderBy(pair => pair.Key).Select(pair => pair.Value).ToList();
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// A null rank passes the flag through untouched. A free column already filled by a newer
    /// category makes the method return false, not the incoming flag, so the caller's flag for this
    /// row is cleared.
    /// </summary>
    private static bool CreateFreeSegmentResults(SegmentRank segmentResult, bool addColumn, dataRecords result)
    {
      if (segmentResult is null)
        return addColumn;
      if (!string.IsNullOrEmpty(result.SBFreeNew) &&
          result.SBFreeNew != "-")
        return false;

      if (segmentResult.BestPerformance.NewSeasonBest)
      {
        addColumn = true;
        result.SBFreeNew = GetData(segmentResult.TotalScore);
        // The earlier value is the season best carried on the competitor result, not the
        // competitor's statistic.
        result.SBFreeOld = GetData(segmentResult.CompetitorResult.CurrentSeasonBest);
      }
      else
      {
        result.SBFreeNew = "-";
        result.SBFreeOld = "-";
      }

      return addColumn;
    }

    private void CreateFreeSegmentTeamResult(ISegmentRankingCalc segmentRankingCalc, Category curCategory)
    {
      var lastFreeSegment = curCategory.Segments.LastOrDefault(x => x.IsFreeSegment());

      // Unfinished segments are skipped, so a category still in progress adds nothing from this
      // segment.
      if (lastFreeSegment is null || !lastFreeSegment.IsFinished())
        return;

      var lastFreeSegmentRank = segmentRankingCalc.CalculateRank(lastFreeSegment);

      if (lastFreeSegmentRank is null)
        return;

      foreach (var result in lastFreeSegmentRank)
      {
        var competitorResult = result.CompetitorResult;
        var competitor = result.Competitor.GetParticipatingCompetitor(lastFreeSegment, competitorResult?.Competitor);
        var competitorId = competitor?.Id.ToString();
        var competitorName = competitor?.GetName();
        // The name-based lookup lets a row made from another category be extended with this free
        // result.
        if (competitorName != null && _recordDictionary.ContainsKey(competitorName))
        {
          var record = _recordDictionary[competitorName];
          CreateFreeSegmentResults(result, true, record);
          _recordDictionary[competitorName] = record;
        }
        else
        {
          var record = new dataRecords
          {
            ID = competitorId
          };
          // A new row needs a new free best, a non-null ID and a non-null name, since the name is
          // the key.
          if (CreateFreeSegmentResults(result, false, record) && record.ID is not null && competitorName != null)
            _recordDictionary.Add(competitorName, record);
        }
      }
    }

    private void CreateNonTeamRecordList(Category curCategory)
    {
      var rankCalc = CategoryRankCalcFactory.Create(curCategory.GetLastSegment());
      var categoryRank = rankCalc.CalculateRanking("Print: Season Best");
      foreach (var rank in categoryRank)
      {
        var dataResult = new dataRecords();

        // Starts from the existing row for this name, if any, so columns filled by newer
        // categories are kept.
        if (_recordDictionary.ContainsKey(rank.Competitor.GetName()))
          dataResult = _recordDictionary[rank.Competitor.GetName()];

        var addColumn = false;

        // The Id is kept from the more recent category that created the row.
        dataResult.ID ??= rank.Competitor.Id.ToString();
        if (!string.IsNullOrEmpty(dataResult.SBTotNew) && dataResult.SBTotNew != "-")
        {
          // A total from a more recent category is left alone.
        }
        else if (rank.BestPerformance.NewSeasonBest)
        {
          addColumn = true;
          // The total follows the same check the segment helpers make, so an older category
          // cannot replace a total from a newer one.
          dataResult.SBTotNew = GetData(rank.Score);
          dataResult.SBTotOld = GetData(rank.Competitor.Statistic?.SeasonBestTotal);
        }
        else
        {
          dataResult.SBTotNew = "-";
          dataResult.SBTotOld = "-";
        }

        // E.g. a newer category set the short column and this one has a new free best: the short
        // helper returns false and leaves the column, the free helper returns true, so the row is
        // stored again.
        addColumn = CreateShortSegmentResults(
          rank.SegmentRanks.FirstOrDefault(x => x.Segment.IsShortSegment()), addColumn, dataResult);

        addColumn = CreateFreeSegmentResults(
            rank.SegmentRanks.FirstOrDefault(x => x.Segment.IsFreeSegment()), addColumn, dataResult);

        // Only rows whose flag survives both helpers are written back or added.
        if (addColumn)
        {
          if (_recordDictionary.ContainsKey(rank.Competitor.GetName()))
          {
            _recordDictionary[rank.Competitor.GetName()] = dataResult;
          }
          else
          {
            _recordDictionary.Add(rank.Competitor.GetName(), dataResult);
          }
        }
      }

      CategoryRankCalcFactory.Dispose(rankCalc);
    }

    /// <summary>
    /// Same rules as the free helper, applied to the short columns, with a null BestPerformance
    /// treated as no new best.
    /// </summary>
    private static bool CreateShortSegmentResults(SegmentRank segmentResult, bool addColumn, dataRecords result)
    {
      if (segmentResult is null)
        return addColumn;
      if (!string.IsNullOrEmpty(result.SBShortNew) &&
          result.SBShortNew != "-")
        return false;

      if (segmentResult.BestPerformance?.NewSeasonBest == true)
      {
        addColumn = true;
        result.SBShortNew = GetData(segmentResult.TotalScore);
        result.SBShortOld = GetData(segmentResult.CompetitorResult.CurrentSeasonBest);
      }
      else
      {
        result.SBShortNew = "-";
        result.SBShortOld = "-";
      }

      return addColumn;
    }

    private void CreateShortSegmentTeamResult(ISegmentRankingCalc segmentRankingCalc, Category curCategory)
    {
      // Only the first short segment of the category is read.
      var curSegment = curCategory.Segments.FirstOrDefault(x => x.IsShortSegment());

      if (curSegment is null || !curSegment.IsFinished())
        return;

      var segmentRank = segmentRankingCalc.CalculateRank(curSegment);

      if (segmentRank is null)
        return;

      foreach (var result in segmentRank)
      {
        var record = new dataRecords();
        var competitorResult = result.CompetitorResult;
        var competitor = result.Competitor.GetParticipatingCompetitor(curSegment, competitorResult.Competitor);

        // An existing row for the name is reused and keeps its ID; otherwise the row takes the
        // competitor's ID, which is null when no competitor is found.
        if (competitor != null && _recordDictionary.ContainsKey(competitor.GetName()))
        {
          record = _recordDictionary[competitor.GetName()];
        }
        else
        {
          record.ID = competitor?.Id.ToString();
        }
        // The row is stored only when the short segment adds a new best to it.
        if (CreateShortSegmentResults(result, false, record) && record.ID is not null && competitor != null)
        {
          if (_recordDictionary.ContainsKey(competitor.GetName()))
          {
            _recordDictionary[competitor.GetName()] = record;
          }
          else
          {
            _recordDictionary.Add(competitor.GetName(), record);
          }
        }
      }
    }

    /// <summary>
    /// Null gives "-"; zero prints as "0.00".
    /// </summary>
    private static string GetData(decimal? seasonBest)
    {
      var data = seasonBest?.ToString("#0.00", CultureInfo.InvariantCulture);
      if (string.IsNullOrEmpty(data))
        data = "-";

      return data;
    }

    #endregion Private Methods
  }
}
