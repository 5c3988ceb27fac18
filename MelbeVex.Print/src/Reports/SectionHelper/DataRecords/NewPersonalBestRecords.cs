/*
 * Collects print rows for competitors who set a new personal best, with the new score beside the
 * earlier best. Individual events use the category ranking of the last segment and can fill total,
 * short and free columns; team events use separate short and free segment rankings and fill only
 * the segment columns. A column without a new best shows "-", and a competitor gets a row only
 * when at least one column holds a new best.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelbeVex.Print.Installer;

namespace MelbeVex.Print.Reports.SectionHelper.DataRecords
{
  [OrisCode(PrintTable.PersonalBestErmittlung)]
  public class NewPersonalBestRecords : IDataRecordsCreator
  {
    private readonly Category _category;
    /// <summary>
    /// Dereferenced without a check, so it must be set before CreateDataRecords runs for a non-team
    /// event; SegmentRankingCalcFactory is needed likewise for team events.
    /// </summary>
    public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }
    public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

    #region Constructors

    public NewPersonalBestRecords(Segment segment)
    {
      _category = segment.ParentCategory;
    }

    public NewPersonalBestRecords(Category category)
    {
      _category = category;
    }

    #endregion Constructors

    #region Public Methods

    public IList<dataRecords> CreateDataRecords()
    {
      return _category.ParentEvent.IsTeamCompetition ? CreateTeamRecordList() : CreateNonTeamRecordList();
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Fills the free columns and returns true when the free segment holds a new personal best; a
    /// null rank leaves the columns untouched and passes the incoming flag through.
    /// </summary>
    private static bool CreateFreeSegmentResults(SegmentRank segmentRank, bool addColumn, dataRecords result)
    {
      if (segmentRank is null)
        return addColumn;

      if (segmentRank.BestPerformance.NewPersonalBest)
      {
        var competitorResult = segmentRank.CompetitorResult;
        addColumn = true;
        result.SBFreeNew = GetData(segmentRank.TotalScore);
        // The earlier best is read from the statistic of the competitor returned for this segment,
        // so a missing competitor or statistic prints "-".
        result.SBFreeOld = GetData(segmentRank.Competitor
          .GetParticipatingCompetitor(segmentRank.Segment, competitorResult?.Competitor)?.Statistic?.PersonalBestFree);
      }
      else
      {
        result.SBFreeNew = "-";
        result.SBFreeOld = "-";
      }

      return addColumn;
    }

    private void CreateFreeSegmentTeamResult(ISegmentRankingCalc segmentRankingCalc,
      Dictionary<string, dataRecords> recordsDict)
    {
      var lastFreeSegment = _category.Segments.LastOrDefault(x => x.IsFreeSegment());

      if (lastFreeSegment is null)
        return;

      var lastFreeSegmentRank = segmentRankingCalc.CalculateRank(lastFreeSegment);

      if (lastFreeSegmentRank is null)
        return;

      foreach (var result in lastFreeSegmentRank)
      {
        var competitorResult = result.CompetitorResult;
        var competitor = result.Competitor.GetParticipatingCompetitor(lastFreeSegment, competitorResult?.Competitor);
        var competitorId = competitor?.Id.ToString();
        // A competitor already given a row by the short pass keeps it; the free columns are
        // overwritten, and the return value is not needed because the row is already in the
        // dictionary.
        if (competitorId != null && recordsDict.ContainsKey(competitorId))
        {
          var record = recordsDict[competitorId];
          CreateFreeSegmentResults(result, true, record);
          recordsDict[competitorId] = record;
        }
        else
        {
          var record = new dataRecords
          {
            ID = competitorId
          };

          // A competitor seen only here is added only if the free segment holds a new best; the ID
          // check keeps a null key out of the dictionary.
          if (CreateFreeSegmentResults(result, false, record) && record.ID is not null)
            recordsDict.Add(record.ID, record);
        }
      }
    }

    private List<dataRecords> CreateNonTeamRecordList()
    {
      var dataRecordsList = new List<dataRecords>();
      var rankCalc = CategoryRankCalcFactory.Create(_category.GetLastSegment());
      var categoryRank = rankCalc.CalculateRanking("Print: Personal Best");
      foreach (var rank in categoryRank)
      {
        var dataResult = new dataRecords();
        var addColumn = false;

        dataResult.ID = rank.Competitor.Id.ToString();
        if (rank.BestPerformance.NewPersonalBest)
        {
          addColumn = true;
          dataResult.SBTotNew = GetData(rank.Score);
          dataResult.SBTotOld = GetData(rank.Competitor.Statistic?.PersonalBestTotal);
        }
        else
        {
          dataResult.SBTotNew = "-";
          dataResult.SBTotOld = "-";
        }

        // The flag is threaded through both helpers, so a new best in any of total, short or free
        // keeps the row; e.g. a new free best alone gives "-" for total and short and numbers for
        // free.
        addColumn = CreateShortSegmentResults(
          rank.SegmentRanks.FirstOrDefault(x => x.Segment.IsShortSegment()), addColumn, dataResult);

        addColumn = CreateFreeSegmentResults(
          rank.SegmentRanks.FirstOrDefault(x => x.Segment.IsFreeSegment()), addColumn, dataResult);

        if (addColumn)
          dataRecordsList.Add(dataResult);
      }

      CategoryRankCalcFactory.Dispose(rankCalc);

      return dataRecordsList;
    }

    /// <summary>
    /// Unlike the free helper, a null rank or a missing BestPerformance still writes "-" into the
    /// short columns.
    /// </summary>
    private static bool CreateShortSegmentResults(SegmentRank segmentRank, bool addColumn, dataRecords result)
    {
      if (segmentRank?.BestPerformance?.NewPersonalBest == true)
      {
        var competitorResult = segmentRank.CompetitorResult;
        addColumn = true;
        result.SBShortNew = GetData(segmentRank.TotalScore);
        result.SBShortOld = GetData(segmentRank.Competitor
          .GetParticipatingCompetitor(segmentRank.Segment, competitorResult?.Competitor)?.Statistic?.PersonalBestShort);
      }
      else
      {
        result.SBShortNew = "-";
        result.SBShortOld = "-";
      }

      return addColumn;
    }

    private void CreateShortSegmentTeamResult(ISegmentRankingCalc segmentRankingCalc,
      Dictionary<string, dataRecords> recordsDict)
    {
      var curSegment = _category.Segments.FirstOrDefault(x => x.IsShortSegment());

      if (curSegment is null)
        return;

      var segmentRank = segmentRankingCalc.CalculateRank(curSegment);

      if (segmentRank is null)
        return;

      foreach (var result in segmentRank)
      {
        var competitorResult = result.CompetitorResult;
        var record = new dataRecords
        {
          ID = result.Competitor.GetParticipatingCompetitor(curSegment, competitorResult?.Competitor)?.Id.ToString()
        };

        // Only new short-segment bests create rows here; Add expects each ID only once in this
        // ranking.
        if (CreateShortSegmentResults(result, false, record) && record.ID is not null)
          recordsDict.Add(record.ID, record);
      }
    }

    /// <summary>
    /// Short runs before free so the free pass can find and extend the rows the short pass made;
    /// the total columns stay unset on this path.
    /// </summary>
    private List<dataRecords> CreateTeamRecordList()
    {
      var recordsDict = new Dictionary<string, dataRecords>();
      var segmentRankingCalc = SegmentRankingCalcFactory.Create();

      CreateShortSegmentTeamResult(segmentRankingCalc, recordsDict);
      CreateFreeSegmentTeamResult(segmentRankingCalc, recordsDict);

      SegmentRankingCalcFactory.Dispose(segmentRankingCalc);

      return recordsDict.Values.ToList();
    }

    /// <summary>
    /// Null gives "-"; zero prints as "0.00" here, unlike the start-list formatter.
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
