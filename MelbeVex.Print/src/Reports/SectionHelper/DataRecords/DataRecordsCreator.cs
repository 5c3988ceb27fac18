/*
 * Turns each entry of a category into a print record holding the competitor's earlier short, free
 * and total bests as text. The print table given at construction picks the source: the start list
 * takes season bests, and any other table takes personal bests. Entries are read anew on each
 * call, so the list follows the category's current entries in their order.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;
using System.Collections.Generic;
using System.Globalization;
using MelbeVex.Print.Installer;

namespace MelbeVex.Print.Reports.SectionHelper.DataRecords
{
  [OrisCode(PrintTable.Startliste, PrintTable.StartlisteMitPersonalBest)]
  public class DataRecordsCreator : IDataRecordsCreator
  {
    private readonly Category _category;
    private readonly PrintTable _orisCode;

    #region Constructors

    public DataRecordsCreator(PrintTable orisCode, Category category)
    {
      _orisCode = orisCode;
      _category = category;
    }

    #endregion Constructors

    #region Public Methods

    public IList<dataRecords> CreateDataRecords()
    {
      var dataRecordsList = new List<dataRecords>();
      foreach (var entry in _category.Entries)
      {
        // Only Startliste takes season bests; every other table code, StartlisteMitPersonalBest
        // included, falls to the personal-best branch.
        if (_orisCode == PrintTable.Startliste)
        {
          var dataRecord = new dataRecords
                           {
                             ID = entry.Competitor.Id.ToString(),
                             SBShortOld = GetData(entry.Competitor.Statistic?.SeasonBestShort),
                             SBFreeOld = GetData(entry.Competitor.Statistic?.SeasonBestFree),
                             SBTotOld = GetData(entry.Competitor.Statistic?.SeasonBestTotal)
                           };
          dataRecordsList.Add(dataRecord);
        }
        else
        {
          var dataRecord = new dataRecords
                           {
                             ID = entry.Competitor.Id.ToString(),
                             SBShortOld = GetData(entry.Competitor.Statistic?.PersonalBestShort),
                             SBFreeOld = GetData(entry.Competitor.Statistic?.PersonalBestFree),
                             SBTotOld = GetData(entry.Competitor.Statistic?.PersonalBestTotal)
                           };
          dataRecordsList.Add(dataRecord);
        }
      }
      return dataRecordsList;
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Formats a score with two decimals and a point as separator, so 74.3 gives "74.30"; null
    /// gives "-", and so does zero, so a 0.00 best prints as "-" rather than "0.00".
    /// </summary>
    private static string GetData(decimal? seasonBest)
    {
      return (string.IsNullOrEmpty(seasonBest?.ToString("#0.00", CultureInfo.InvariantCulture)) || seasonBest == 0) ? "-" : seasonBest?.ToString("#0.00", CultureInfo.InvariantCulture);
    }

    #endregion Private Methods
  }
}
