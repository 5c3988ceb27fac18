/*
 * Builds a detailed schedule table for a competition event, with one row per competitor,
 * ice-resurfacing or warm-up entry. Every segment of every category is taken in start-time order,
 * a time schedule is calculated for it, and each of its entries becomes a dataSchedule row. The
 * parameterless CreateScheduleFrom drives the per-segment overload. The three private builders
 * share the time, event, segment, date and result-code fields and differ only in StartNo and Name.
 * SegmentScheduleCalcFactory and ResultSystemCode are dereferenced without checks, so both must be
 * assigned before either CreateScheduleFrom is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataSchedule
{
  [OrisCode(PrintTable.dataScheduleCompetition)]
  public class DataScheduleCompetition : IDataScheduleSectionCreator
  {
    private readonly Infrastructure.DomainModel.Competition.CompetitionEvent
      _competitionEvent;

    public DataScheduleCompetition(
      Infrastructure.DomainModel.Competition.CompetitionEvent competitionEvent)
    {
      _competitionEvent = competitionEvent;
    }

    public ICompetitorDataAthleteFactory Factory { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }
    public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }


    public IList<dataSchedule> CreateScheduleFrom()
    {
      // Segments are flattened across categories and ordered by StartTime; OrderBy is stable, so
      // segments with equal start times keep their category order.
      var segments = _competitionEvent.Categories
        .SelectMany(x => x.Segments)
        .OrderBy(x => x.StartTime);

      var dataSchedules = new List<dataSchedule>();
      foreach (var segment in segments)
        dataSchedules.AddRange(CreateScheduleFrom(segment));

      return dataSchedules;
    }

    public IList<dataSchedule> CreateScheduleFrom(
      Infrastructure.DomainModel.Competition.Segment segment)
    {
      var dataSchedules = new List<dataSchedule>();

      // A calculator is taken from the factory for each segment and passed back through the
      // factory's Dispose as soon as the schedule exists, so none is held across segments.
      var segmentScheduleCalc = SegmentScheduleCalcFactory.Create();

      var segmentSchedule = segmentScheduleCalc.CreateTimeSchedule(segment);
      SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);

      // A segment whose schedule has no Times yields an empty list instead of reaching the Where
      // below.
      if (segmentSchedule.Times == null)
        return dataSchedules;

      // Entries without a competitor result are kept; an entry with one is dropped only when that
      // result is marked NoTimesCalculated.
      var scheduleEntries = segmentSchedule.Times
        .Where(entry =>
          entry?.CompetitorResult == null ||
          !entry.CompetitorResult.NoTimesCalculated);

      // Entry types other than the three listed add no row.
      foreach (var scheduleEntry in scheduleEntries)
        switch (scheduleEntry.Type)
        {
          case TimeEntry.Types.Competitor:
            dataSchedules.Add(DataCompetitorDummy(scheduleEntry, segment));
            break;
          case TimeEntry.Types.IceResurfacing:
            dataSchedules.Add(DataIceResurfacing(scheduleEntry, segment));
            break;
          case TimeEntry.Types.Warmup:
            dataSchedules.Add(DataWarmupGroup(scheduleEntry, segment));
            break;
        }

      return dataSchedules;
    }

    /// <summary>
    /// A competitor row puts the start number in both StartNo and Name. H:mm:ss prints a 24-hour
    /// time without a leading zero on the hour, so a start of 09:05:07 prints as 9:05:07.
    /// </summary>
    private dataSchedule DataCompetitorDummy(TimeEntry scheduleEntry,
      Infrastructure.DomainModel.Competition.Segment segment) => new dataSchedule
      {
        StartTime = $"{scheduleEntry.Start:H:mm:ss}",
        FinishTime = $"{scheduleEntry.End:H:mm:ss}",
        Event = segment.ParentCategory.Name,
        StartNo = scheduleEntry.StartNumber.ToString(),
        Segment = segment.Name,
        Name = scheduleEntry.StartNumber.ToString(),
        Date = segment.StartTime.ToPrintDate(),
        RSC_Code = ResultSystemCode.GetFrom(segment, false)
      };

    /// <summary>
    /// An ice-resurfacing row leaves StartNo empty and uses a fixed label; Date comes from the
    /// segment's start, not from the entry.
    /// </summary>
    private dataSchedule DataIceResurfacing(TimeEntry scheduleEntry,
      Infrastructure.DomainModel.Competition.Segment segment) => new dataSchedule
      {
        StartTime = $"{scheduleEntry.Start:H:mm:ss}",
        FinishTime = $"{scheduleEntry.End:H:mm:ss}",
        Event = segment.ParentCategory.Name,
        Segment = segment.Name,
        StartNo = "",
        Name = "Ice Resurfacing",
        Date = segment.StartTime.ToPrintDate(),
        RSC_Code = ResultSystemCode.GetFrom(segment, false)
      };

    /// <summary>
    /// A warm-up row appends the entry's WarmupGroup to the label, so group 2 gives "Warm-Up Group
    /// 2".
    /// </summary>
    private dataSchedule DataWarmupGroup(TimeEntry scheduleEntry,
      Infrastructure.DomainModel.Competition.Segment segment) => new dataSchedule
      {
        StartTime = $"{scheduleEntry.Start:H:mm:ss}",
        FinishTime = $"{scheduleEntry.End:H:mm:ss}",
        Event = segment.ParentCategory.Name,
        StartNo = "",
        Name = "Warm-Up Group " + scheduleEntry.WarmupGroup,
        Segment = segment.Name,
        Date = segment.StartTime.ToPrintDate(),
        RSC_Code = ResultSystemCode.GetFrom(segment, false)
      };
  }
}
