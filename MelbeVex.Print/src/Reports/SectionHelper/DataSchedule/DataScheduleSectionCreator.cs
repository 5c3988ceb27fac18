/*
 * Builds the event-wide schedule table: one summary row per non-cancelled segment, with times,
 * entry count and durations, plus one row per ceremony, all merged and sorted chronologically.
 * Each segment's figures come from a time schedule calculated through SegmentScheduleCalcFactory,
 * and ResultSystemCode supplies the result code, so both must be set first. In multi-sport
 * competitions times print as H:mm instead of H:mm:ss. The final sort parses the printed Date and
 * StartTime back using the same choice, so the printing and the parsing formats must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataSchedule
{
  [OrisCode(PrintTable.dataSchedule)]
  public class DataScheduleSectionCreator : IDataScheduleSectionCreator
  {
    private readonly CompetitionEvent _competitionEvent;

    public DataScheduleSectionCreator(CompetitionEvent competitionEvent)
    {
      _competitionEvent = competitionEvent;
    }

    /// <summary>
    /// Built from a single segment, the creator still reports the whole event that owns the
    /// segment's category.
    /// </summary>
    public DataScheduleSectionCreator(Segment segment)
    {
      _competitionEvent = segment.ParentCategory.ParentEvent;
    }

    public IResultSystemCode ResultSystemCode { get; set; }
    public ISegmentRuleFactory SegmentRuleFactory { get; set; }
    public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

    public IList<dataSchedule> CreateScheduleFrom()
    {
      // Categories come from CompetitionSetting.GetAllCategories rather than the event's
      // Categories list, and cancelled segments are left out. If the event or the category list is
      // null, segments stays null and no segment rows are added.
      var segments = _competitionEvent?.CompetitionSetting.GetAllCategories()?
        .SelectMany(category => category.Segments)
        .ToList()
        .Where(x => x.SegmentStatus != Segment.ScheduleStatus.Cancelled)
        .OrderBy(x => x.StartTime);

      var allData = new List<dataSchedule>();

      if (segments != null)
        allData.AddRange(segments.Select(GetDataSchedule));

      // Ceremony rows are appended after the segment rows; their final position is set by the sort
      // below.
      if (_competitionEvent?.Ceremonies != null)
        allData.AddRange(_competitionEvent.Ceremonies.Select(GetDataSchedule));

      // Order is taken from the printed Date and StartTime strings, so rows from different days
      // interleave correctly. A row whose date or time is missing or unparsable maps to
      // DateTime.MinValue and sorts first; ties keep their insertion order.
      var orderedSchedule = allData.OrderBy(x => SortDate(
        x.Date, x.StartTime,
        _competitionEvent.CompetitionSetting
          .IsMultiSportCompetition()));

      return orderedSchedule.ToList();
    }

    /// <summary>
    /// A ceremony row has no Segment, StartNo or duration fields, and RSC_Code holds the ceremony
    /// name only in multi-sport competitions. A missing start time prints as 0:00:00 (or 0:00)
    /// through GetValueOrDefault, while Date stays null, so the row sorts first.
    /// </summary>
    private static dataSchedule GetDataSchedule(Ceremony ceremony)
    {
      var withoutSeconds = ceremony
        .CompetitionEvent
        .CompetitionSetting
        .IsMultiSportCompetition();

      return new dataSchedule
      {
        Date = ceremony.StartDateTime?.ToPrintDate(),
        Event = ceremony.Name,
        StartTime = !withoutSeconds
          ? $"{ceremony.StartDateTime.GetValueOrDefault():H:mm:ss}"
          : $"{ceremony.StartDateTime.GetValueOrDefault():H:mm}",
        FinishTime = !withoutSeconds
          ? $"{ceremony.EndDateTime.GetValueOrDefault():H:mm:ss}"
          : $"{ceremony.EndDateTime.GetValueOrDefault():H:mm}",
        RSC_Code = withoutSeconds ? ceremony.Name : null
      };
    }

    /// <summary>
    /// Produces the summary row for one segment. StartTime is the segment's own start, but
    /// FinishTime is the calculated schedule end, and NoEntries is the schedule's MaxParticipants.
    /// </summary>
    private dataSchedule GetDataSchedule(Segment segment)
    {
      var segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
      var segmentSchedule = segmentScheduleCalc.CreateTimeSchedule(segment);
      SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);

      // Resurfacing shows the Value of the first entry in IceResurfacings when that collection has
      // any; otherwise it falls back to the single IceResurfacing value.
      var iceResurfacingThenDefine = segmentSchedule.IceResurfacings.Count > 0
        ? segmentSchedule.IceResurfacings.FirstOrDefault().Value.ToPrintHoursMinutesSeconds()
        : segmentSchedule.IceResurfacing.ToPrintHoursMinutesSeconds();

      var iceResurfacing = iceResurfacingThenDefine;
      var competitionEvent = segment.ParentCategory.ParentEvent;
      var performance = segmentSchedule.Performance.ToPrintHoursMinutesSeconds();
      var judgingFirst = segmentSchedule.JudgingFirst.ToPrintHoursMinutesSeconds();
      var judgingLast = segmentSchedule.JudgingLast.ToPrintHoursMinutesSeconds();
      var withoutSeconds = competitionEvent.CompetitionSetting
        .IsMultiSportCompetition();
      // The "Name - " prefix is built only when the competition type is not Other and the event
      // name is non-empty, and it is used only for team competitions. For example, event "Cup"
      // with category "Seniors" gives "Cup - Seniors".
      var competitionEventTitle =
        competitionEvent.CompetitionSetting.CompetitionType == CompetitionType.Other ||
        string.IsNullOrEmpty(competitionEvent.Name)
          ? string.Empty
          : competitionEvent.Name + " - ";

      return new dataSchedule
      {
        Date = segment.StartTime?.ToPrintDate(),
        Event = competitionEvent.IsTeamCompetition
          ? competitionEventTitle + segment.ParentCategory.Name
          : segment.ParentCategory.Name,
        Segment = segment.Name,
        StartTime = !withoutSeconds
          ? $"{segment.StartTime.GetValueOrDefault():H:mm:ss}"
          : $"{segment.StartTime.GetValueOrDefault():H:mm}",
        FinishTime = !withoutSeconds
          ? $"{segmentSchedule.EndTime.GetValueOrDefault():H:mm:ss}"
          : $"{segmentSchedule.EndTime.GetValueOrDefault():H:mm}",
        RSC_Code = ResultSystemCode.GetFrom(segment, false),
        NoEntries = segmentSchedule.MaxParticipants.ToString(),
        Resurfacing = iceResurfacing,
        Performance = performance,
        JudgeFirst = judgingFirst,
        JudgeLast = judgingLast
      };
    }

    /// <summary>
    /// Rebuilds a DateTime from the printed strings; parsing succeeds only when date is in yyyyMMdd
    /// form and the time matches the chosen pattern. For example, the time "9:05" parses under
    /// H:mm, but under H:mm:ss it fails and MinValue is returned. An empty date or time returns new
    /// DateTime(), which equals MinValue.
    /// </summary>
    private static DateTime SortDate(string date, string startTime,
      bool withoutSeconds)
    {
      if (string.IsNullOrEmpty(date) || string.IsNullOrEmpty(startTime))
        return new DateTime();

      var parsableDateStringWithoutSeconds = date + " " + startTime;
      if (withoutSeconds)
        return DateTime.TryParseExact(parsableDateStringWithoutSeconds,
          "yyyyMMdd H:mm", CultureInfo.InvariantCulture, DateTimeStyles.None,
          out var parsedWOS)
          ? parsedWOS
          : DateTime.MinValue;

      return DateTime.TryParseExact(parsableDateStringWithoutSeconds,
        "yyyyMMdd H:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedWS)
        ? parsedWS
        : DateTime.MinValue;
    }
  }
}
