/*
 * Turns one segment's calculated time schedule into start-list rows, in the order the segment
 * schedule calculator returns its entries. The calculator is taken from SegmentScheduleCalcFactory
 * and given back right after use. Each competitor, ice resurfacing and warm-up entry then becomes
 * one dataSchedule row. For performances, the print table chosen at construction decides the path:
 * dataScheduleCompetitor builds a start-number-only row, while every other code resolves the
 * participating competitor and builds athlete details through Factory. Both factory properties
 * must be set before CreateScheduleFrom is called.
 */
using System;
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataSchedule
{
  /// <summary>
  /// Start list for one segment; the same class serves several print tables and only
  /// dataScheduleCompetitor prints start numbers without skater details.
  /// </summary>
  [OrisCode(PrintTable.dataScheduleDay, PrintTable.dataScheduleCategory,
    PrintTable.dataScheduleSegment, PrintTable.dataScheduleCompetitor,
    PrintTable.dataScheduleTeam)]
  public class DataScheduleStartLists : IDataScheduleSectionCreator
  {
    /// <summary>
    /// This is compared only against dataScheduleCompetitor, so every other print table listed on
    /// the class takes the athlete-details path.
    /// </summary>
    private readonly PrintTable _orisCode;
    private readonly Infrastructure.DomainModel.Competition.Segment _segment;

    public DataScheduleStartLists(PrintTable orisCode,
      Infrastructure.DomainModel.Competition.Segment segment)
    {
      _orisCode = orisCode;
      _segment = segment;
    }

    public ICompetitorDataAthleteFactory Factory { get; set; }
    public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

    public IList<dataSchedule> CreateScheduleFrom()
    {
      var dataSchedules = new List<dataSchedule>();

      var segmentScheduleCalc = SegmentScheduleCalcFactory.Create();

      var segmentSchedule = segmentScheduleCalc.CreateTimeSchedule(_segment);
      SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);

      // A segment whose schedule has no calculated times gives an empty list rather than an error.
      if (segmentSchedule.Times == null)
        return dataSchedules;

      // Unlike the event schedule, entries with NoTimesCalculated are kept here and printed with
      // empty times.
      foreach (var scheduleEntry in segmentSchedule.Times)
        switch (scheduleEntry.Type)
        {
          case TimeEntry.Types.Competitor:
            // Start-number-only rows never read CompetitorResult, so they are added even when an
            // entry has no result.
            if (_orisCode == PrintTable.dataScheduleCompetitor)
            {
              dataSchedules.Add(DataCompetitorDummy(scheduleEntry));
            }
            else if (scheduleEntry.CompetitorResult != null)
            {
              // A performance with no competitor result, or whose competitor cannot be resolved,
              // adds no row, so the list can be shorter than the schedule.
              var dataAthlete = DataAthlete(scheduleEntry.CompetitorResult);

              if (dataAthlete != null)
                dataSchedules.Add(DataCompetitor(scheduleEntry, dataAthlete));
            }

            break;
          case TimeEntry.Types.IceResurfacing:
            dataSchedules.Add(DataIceResurfacing(scheduleEntry));
            break;
          case TimeEntry.Types.Warmup:
            dataSchedules.Add(DataWarmupGroup(scheduleEntry));
            break;
        }

      return dataSchedules;
    }

    /// <summary>
    /// Returns null when no participating competitor is found for this segment; the caller then
    /// skips the row.
    /// </summary>
    private dataAthlete DataAthlete(CompetitorResult result)
    {
      // The lookup is scoped to this segment; a null result makes the caller drop the row.
      var competitor =
        result.Entry.Competitor.GetParticipatingCompetitor(
          _segment,
          result.Competitor);

      if (competitor == null)
        return null;

      var category = _segment.ParentCategory;

      var competitorDataAthlete = Factory.CreateFor(competitor, category);

      var dataAthlete = competitorDataAthlete.CreateFor();

      // The athlete builder goes back to the factory after one use; the returned dataAthlete is
      // kept.
      Factory.Dispose(competitorDataAthlete);

      return dataAthlete;
    }

    /// <summary>
    /// When a result is flagged NoTimesCalculated, both times print as empty strings. A withdrawn
    /// performance prints "WD" in place of its start number, so start number 7 withdrawn shows
    /// "WD". Event and Name both carry the athlete name.
    /// </summary>
    private static dataSchedule
      DataCompetitor(TimeEntry scheduleEntry, dataAthlete dataAthlete) =>
      new dataSchedule
      {
        StartTime = scheduleEntry.CompetitorResult.NoTimesCalculated
          ? string.Empty
          : $"{scheduleEntry.Start:H:mm:ss}",
        FinishTime = scheduleEntry.CompetitorResult.NoTimesCalculated
          ? string.Empty
          : $"{scheduleEntry.End:H:mm:ss}",
        Event = dataAthlete.Name,
        Name = dataAthlete.Name,
        NOC = dataAthlete.NOC,
        Nation = dataAthlete.Nation,
        StartNo = scheduleEntry.CompetitorResult.Status == PerformanceStatus.WithDrawn
          ? "WD"
          : scheduleEntry.StartNumber.ToString()
      };

    /// <summary>
    /// Unlike DataCompetitor, this always prints the entry's times, even when the result is flagged
    /// NoTimesCalculated.
    /// </summary>
    private static dataSchedule DataCompetitorDummy(TimeEntry scheduleEntry) =>
      new dataSchedule
      {
        StartTime = $"{scheduleEntry.Start:H:mm:ss}",
        FinishTime = $"{scheduleEntry.End:H:mm:ss}",
        Event = scheduleEntry.StartNumber.ToString(),
        Name = scheduleEntry.StartNumber.ToString(),
        StartNo = scheduleEntry.StartNumber.ToString()
      };

    /// <summary>
    /// Non-performance rows leave StartNo empty and set no NOC or Nation.
    /// </summary>
    private static dataSchedule DataIceResurfacing(TimeEntry scheduleEntry) =>
      new dataSchedule
      {
        StartTime = $"{scheduleEntry.Start:H:mm:ss}",
        FinishTime = $"{scheduleEntry.End:H:mm:ss}",
        Event = "Ice Resurfacing",
        Name = "Ice Resurfacing",
        StartNo = ""
      };

    /// <summary>
    /// The group value is appended as it stands, so group 2 prints "Warm-Up Group 2" in both Event
    /// and Name.
    /// </summary>
    private static dataSchedule DataWarmupGroup(TimeEntry scheduleEntry) =>
      new dataSchedule
      {
        StartTime = $"{scheduleEntry.Start:H:mm:ss}",
        FinishTime = $"{scheduleEntry.End:H:mm:ss}",
        Event = "Warm-Up Group " + scheduleEntry.WarmupGroup,
        Name = "Warm-Up Group " + scheduleEntry.WarmupGroup,
        StartNo = ""
      };
  }
}
