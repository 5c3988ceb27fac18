/*
 * Assembles one medal standings element for a category's competition. The event counts come from
 * the competition settings, and the timestamp is the current local time cut to whole seconds. The
 * last-event code is taken from the category at competition level. The summary and the table are
 * delegated to the injected MedalSummary and MedalsTable builders. All four injected properties
 * must be set before CreateMedalsStandingsFor is called.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;

#endregion

namespace MelbeVex.Odf.Builder.SubElements
{
  public class MedalStandings : IMedalStandings
  {
    public IMedalsTable           MedalsTable           { get; set; }
    public IMedalSummary          MedalSummary          { get; set; }
    public IOdfDateTimeFormatter  OdfDateTimeFormatters { get; set; }
    public IResultSystemCode      ResultSystemCode      { get; set; }

    public IList<medalStandingsType> CreateMedalsStandingsFor(Category category)
    {
      var nowWithMilliSecondsOnly = DateTime.Now;
      // A second is 10,000,000 ticks, so subtracting the remainder drops the fractional second:
      // 12:00:05.734 becomes 12:00:05.
      nowWithMilliSecondsOnly = nowWithMilliSecondsOnly.AddTicks(-(nowWithMilliSecondsOnly.Ticks%10000000));

      var medalStandings = new medalStandingsType
      {
        TotalEvents    = category.ParentEvent.CompetitionSetting.GetNumberOfEvents().ToString(),
        FinishedEvents = category.ParentEvent.CompetitionSetting.GetNumberOfFinishedEvents().ToString(),
        DateTime       = OdfDateTimeFormatters.GetOdfDateTimeWithOffset(nowWithMilliSecondsOnly),
        LastEvent      = ResultSystemCode.GetFrom(category, Level.Competition, false),
        MedalSummary   = MedalSummary.CreateMedalSummaryFor(category.ParentEvent.CompetitionSetting).ToArray(),
        MedalsTable    = MedalsTable.CreateMedalsTableFor(category.ParentEvent.CompetitionSetting).ToArray()
      };

      // The result always holds exactly this one element.
      return new List<medalStandingsType>
      {
        medalStandings
      };
    }
  }
}
