/*
 * Builds three print rows per competitor result in a segment (negative, positive and total GOE
 * deviation), filled with per-judge and referee values from an OAC calculator, but only when the
 * arbiter-deviation feature is purchased. CreateDataElementsFrom walks the segment's competitor
 * results; for each one, InitializationFill sets the shared fields _id and _goeDeviationPoints,
 * and FillData then reads them and appends rows to one accumulating list. InitializationFill must
 * therefore run before FillData for each result. OacCalcFactory and PermissionManagement are set
 * as properties and must be assigned before the first call.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Calculation.OfficialsAssessmentCommission;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataElements
{
  [OrisCode(PrintTable.html010)]
  public class OacTechnicalElementsData : IDataElementsSectionCreator
  {
    /// <summary>
    /// Created once in the constructor and never cleared; each call of CreateDataElementsFrom
    /// appends to it and returns this same list instance.
    /// </summary>
    private readonly IList<dataElements> _dataElementsList;
    private readonly Segment _segment;
    /// <summary>
    /// Per-competitor state: overwritten by InitializationFill for each competitor result and read
    /// by FillData through GetGoeDeviationPointsBy.
    /// </summary>
    IList<GoeDeviationPoints> _goeDeviationPoints;
    string _id;

    public OacTechnicalElementsData(Segment segment)
    {
      _segment = segment;
      _dataElementsList = new List<dataElements>();
    }

    /// <summary>
    /// Assigned from outside rather than through the constructor; if it is unset,
    /// InitializationFill fails with a NullReferenceException.
    /// </summary>
    public IOacCalcFactory OacCalcFactory { get; set; }
    public IPermissionManagement PermissionManagement { get; set; }

    public IList<dataElements> CreateDataElementsFrom()
    {
      // Without the purchased feature no competitor is processed and the list is returned as it
      // stands.
      if (!PermissionManagement.IsFeaturePurchased(PermissionForFeature.ArbiterDeviation))
        return _dataElementsList;

      // Each result adds three rows in the order negative, positive, total, so four competitor
      // results give twelve rows.
      foreach (var competitorResult in _segment.CompetitorResults)
      {
        // Must come first, because FillData has no parameters and works only from the fields set
        // here.
        InitializationFill(competitorResult);
        FillData();
      }
      return _dataElementsList;
    }

    private void FillData()
    {
      // All three rows carry the same competitor id, so the report can tie them to one competitor.
      var negative = new dataElements()
        {
          ID = _id,
          ElementName = Resource.DeviationNegative,
        };
      var positive = new dataElements()
        {
          ID = _id,
          ElementName = Resource.DeviationPositive,
        };
      var total = new dataElements()
      {
        ID = _id,
        ElementName = Resource.DeviationTotal,
      };

      // When the calculator has no entry for judge 1, the null-conditional chain leaves J1 and
      // J1_h null instead of throwing, so that cell is empty.
      var goeDeviationPointsBy = GetGoeDeviationPointsBy(1);
      negative.J1 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J1 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J1 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      // The _h columns hold the acceptable-range flag for the matching value, formatted by
      // ToPrintBoolean.
      negative.J1_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J1_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J1_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      // The same block repeats for judges 2 to 12, each filling the J column whose number equals
      // the judge id.
      goeDeviationPointsBy = GetGoeDeviationPointsBy(2);
      negative.J2 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J2 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J2 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.J2_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J2_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J2_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      goeDeviationPointsBy = GetGoeDeviationPointsBy(3);
      negative.J3 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J3 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J3 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.J3_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J3_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J3_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      goeDeviationPointsBy = GetGoeDeviationPointsBy(4);
      negative.J4 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J4 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J4 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.J4_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J4_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J4_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      goeDeviationPointsBy = GetGoeDeviationPointsBy(5);
      negative.J5 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J5 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J5 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.J5_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J5_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J5_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      goeDeviationPointsBy = GetGoeDeviationPointsBy(6);
      negative.J6 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J6 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J6 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.J6_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J6_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J6_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      goeDeviationPointsBy = GetGoeDeviationPointsBy(7);
      negative.J7 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J7 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J7 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.J7_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J7_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J7_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      goeDeviationPointsBy = GetGoeDeviationPointsBy(8);
      negative.J8 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J8 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J8 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.J8_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J8_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J8_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      goeDeviationPointsBy = GetGoeDeviationPointsBy(9);
      negative.J9 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J9 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J9 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.J9_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J9_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J9_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      goeDeviationPointsBy = GetGoeDeviationPointsBy(10);
      negative.J10 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J10 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J10 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.J10_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J10_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J10_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      goeDeviationPointsBy = GetGoeDeviationPointsBy(11);
      negative.J11 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J11 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J11 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.J11_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J11_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J11_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      goeDeviationPointsBy = GetGoeDeviationPointsBy(12);
      negative.J12 = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.J12 = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.J12 = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.J12_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.J12_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.J12_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();

      // Judge id 0 fills the Ref columns, so the calculator's list is expected to hold the
      // referee's values under JudgeId 0.
      goeDeviationPointsBy = GetGoeDeviationPointsBy(0);
      negative.Ref = goeDeviationPointsBy?.Negative.ToPrintScoreWithZero();
      positive.Ref = goeDeviationPointsBy?.Positive.ToPrintScoreWithZero();
      total.Ref = goeDeviationPointsBy?.Total.ToPrintScoreWithZero();
      negative.Ref_h = goeDeviationPointsBy?.AcceptableScoreRangeNegative.ToPrintBoolean();
      positive.Ref_h = goeDeviationPointsBy?.AcceptableScoreRangePositive.ToPrintBoolean();
      total.Ref_h = goeDeviationPointsBy?.AcceptableScoreRangeTotal.ToPrintBoolean();


      // The order of these calls sets the row order on the report.
      _dataElementsList.Add(negative);
      _dataElementsList.Add(positive);
      _dataElementsList.Add(total);
    }

    /// <summary>
    /// Returns the first entry with a matching JudgeId, so duplicate ids after the first are
    /// ignored; returns null when no entry matches. FirstOrDefault throws if _goeDeviationPoints is
    /// null.
    /// </summary>
    private GoeDeviationPoints GetGoeDeviationPointsBy(int judgeId)
    {
      return _goeDeviationPoints.FirstOrDefault(points => points.JudgeId == judgeId);
    }

    private void InitializationFill(CompetitorResult competitorResult)
    {
      // GetParticipatingCompetitor can yield null, in which case _id becomes null and the three
      // rows carry no ID.
      var competitor = competitorResult.Entry.Competitor.GetParticipatingCompetitor(_segment, competitorResult.Competitor);
      _id = competitor?.Id.ToString();
      // A calculator is created per executed program; its per-judge list is read before the
      // calculator is handed back to the factory's Dispose.
      var calc = OacCalcFactory.Create(competitorResult.ExecutedProgram);
      _goeDeviationPoints = calc.GetGoeDeviationPointsPerJudgesAndReferee();

      OacCalcFactory.Dispose(calc);
    }
  }
}
