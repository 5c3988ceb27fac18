/*
 * Builds the start-list and current-skater messages for one segment. Both public entry points open
 * a session and transaction, load the segment by the constructor id and end with Rollback, which
 * discards any change made in the session. CreateStartList(Segment) gets the segment's time
 * entries from a schedule calculator and turns each one into a warm-up, ice-resurfacing or
 * competitor item, numbered by OrderId from 1. Competitor items receive the name, NOC, club, team
 * data and a result string. CreateCurrentSkater rebuilds that list, picks the item matching the
 * cached selected order id and, for a competitor, adds music, coach, age, scores and season bests.
 * Calculators and rules come from factories and are returned through their Dispose methods.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.DtoConverter;
using ServiceContracts.Publisher;
using NHibernate;

namespace MelbeVex.RunSegment.DtoConverter {
   public class StartListMessageCreator : IStartListMessageCreator {
      /// <summary>
      /// The segment is reloaded from a new session on every call, not kept between calls.
      /// </summary>
      private readonly int _segmentId;

      public IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; } = null!;
      public IMapper Mapper { get; set; } = null!;
      public IOutputNames OutputNames { get; set; } = null!;
      public IPrintNamesGenerator PrintNamesGenerator { get; set; } = null!;
      public IRunSegmentCache RunSegmentCache { get; set; } = null!;
      public ISegmentRuleFactory SegmentRuleFactory { get; set; }= null!;
      public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; } = null!;
      public ISessionManager SessionManager { get; set; } = null!;

      public StartListMessageCreator(int segmentId) {
         _segmentId = segmentId;
      }

      /// <summary>
      /// SelectedOrderId starts at 0 and is then replaced by the cached value. HighlightCompetitor
      /// is always true. When no item matches the cached id, StartListItem stays null and no
      /// competitor details are set.
      /// </summary>
      public CurrentSkaterChanges CreateCurrentSkater() {
         var response = CreateCurrentSkaterResponse();
         using (ISession session =  SessionManager.GetSession()) {
            using (ITransaction transaction = session.BeginTransaction()) {
               Segment segment = session.Get<Segment>(_segmentId);
               response.SelectedOrderId = RunSegmentCache.GetSelectedStartListOrderId();

               StartListChanges startListChanges = CreateStartList(segment);
               // OrderIds are the positions assigned by CreateStartList, so the cached id refers
               // to a position in the list rebuilt here.
               response.StartListItem = startListChanges.StartList.FirstOrDefault(x => x.OrderId == response.SelectedOrderId);
               response.HighlightCompetitor = true;

               Category category = segment.ParentCategory;
               ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
               // Only competitor items get details. Warm-up and resurfacing items leave them
               // unset.
               if (response.StartListItem is CompetitorItem startListItem1) {
                  // The result is found by the item's start number, and the first result with that
                  // number is used.
                  CompetitorResult competitorResult = GetCompetitorResult(segment, startListItem1.StartNumber) ;
                  // Resolves the competitor taking part in this segment. When it is null, music,
                  // coach and age become null.
                  Competitor? competitor = competitorResult.Entry.Competitor.GetParticipatingCompetitor(segment, competitorResult.Competitor);
                  MusicGroup musicGroupFromCategoryType = AutoMapperExtensions.GetMusicGroupFromCategoryType(category.Type);
                  // Free segments use the free music and all other segments use the short music,
                  // chosen by the music group that matches the category type.
                  Music? music = segment.IsFreeSegment() ? competitor?.GetFreeMusic(musicGroupFromCategoryType) : competitor?.GetShortMusic(musicGroupFromCategoryType);
                  response.Music = music?.Title;
                  response.Coach = competitor?.CoachesString;
                  response.Age = competitor?.GetAge();
                  ExecutedProgram ep = competitorResult.ExecutedProgram;
                  // A single calculation supplies the total, element and component scores and the
                  // component averages. Component keys are turned into strings with ToString.
                  IExecutedProgramCalcBase calculation = ExecutedProgramCalcFactory.Create(ep);
                  response.TotalSegmentScore = calculation.GetExecutedProgramValue().TotalScore;
                  response.ElementScore = calculation.GetExecutedProgramValue().TotalElementScoreTrimmed;
                  response.ComponentScore = calculation.GetExecutedProgramValue().TotalProgramComponentScoreTrimmed;
                  response.ComponentDetails = calculation.GetExecutedProgramValue().ComponentAverageValues.ToDictionary(pair => pair.Key.ToString(),
                     pair => pair.Value);

                  response.ComponentShortNames = ep.GetSortedSkatingComponents()
                     .ToDictionary(component => component.ToString(), component => segmentRule.GetSkatingComponentShortNameFor(component, OutputDescriptionType.ShortName));
                  ExecutedProgramCalcFactory.Dispose(calculation);

                  // Season bests are set only when statistics exist. The segment best is the short
                  // best for short segments and the free best otherwise. The total best is flagged
                  // for display only in free segments.
                  if (competitor?.Statistic != null) {
                     response.SeasonsBestSegment = segment.IsShortSegment() ? competitor.Statistic.SeasonBestShort : competitor.Statistic.SeasonBestFree;
                     response.ShowSeasonsBestTotal = segment.IsFreeSegment();
                     response.SeasonsBestTotal = competitor.Statistic.SeasonBestTotal;
                  }

                  // Sent as the enum name in lower case.
                  response.CategoryType = category.Type.ToString().ToLower();
               }

               SegmentRuleFactory.Dispose(segmentRule);

               transaction.Rollback();
            }
         }

         return response;
      }


      public StartListChanges CreateStartList() {
         StartListChanges response;
         using (ISession session = SessionManager.GetSession()) {
            using (ITransaction transaction = session.BeginTransaction()) {
               Segment segment = session.Get<Segment>(_segmentId);
               response = CreateStartList(segment);
               transaction.Rollback();
            }
         }

         return response;
      }

      /// <summary>
      /// The schedule calculator is disposed right after use. When the schedule has no times or the
      /// segment has no results, the list is empty, but CurrentSegment and JudgingDuringWarmupGroup
      /// are still set.
      /// </summary>
      public StartListChanges CreateStartList(Segment segment) {
         StartListChanges response = CreateStartListResponse();
         response.CurrentSegment = Mapper.Map<ServiceContracts.Events.Segments.SegmentDto>(segment);
         ISegmentScheduleCalc scheduleCalculation = SegmentScheduleCalcFactory.Create();
         SegmentSchedule? schedule = scheduleCalculation.CreateTimeSchedule(segment);
         SegmentScheduleCalcFactory.Dispose(scheduleCalculation);
         response.JudgingDuringWarmupGroup = schedule.JudgingDuringWarmupGroup;
         if (schedule.Times == null || segment.CompetitorResults.Count <= 0) {
            return response;
         }

         // orderIndex advances only for items actually added. For example, entries warm-up,
         // competitor without a result, competitor get OrderIds 1 and 2.
         int orderIndex = 1;
         foreach (TimeEntry scheduleTimeEntry in schedule.Times) {
            StartListItem startListItem = CreateStartListItem(scheduleTimeEntry);

            if (startListItem is CompetitorItem competitorItem1) {
               // The club is filled in only when PdfShowClub is set; otherwise it is an empty
               // string.
               bool isClub = segment.ParentCategory.ParentEvent.CompetitionSetting.PdfShowClub;
               CompetitorResult? competitorResult = GetCompetitorResult(segment, scheduleTimeEntry.StartNumber);
               // A schedule entry whose start number matches no result is dropped and uses no
               // OrderId.
               if (competitorResult == null) {
                  continue;
               }

               bool isTeamCompetition = competitorResult.ParentSegment.ParentCategory.ParentEvent.IsTeamCompetition;
               competitorItem1.CompetitorId = competitorResult.Id;
               competitorItem1.StartNumber = competitorResult.StartNumber;
               Competitor? competitor = competitorResult.Entry.Competitor.GetParticipatingCompetitor(competitorResult.ParentSegment, competitorResult.Competitor);
               competitorItem1.Name = PrintNamesGenerator.GetNameLongFrom(competitor);
               competitorItem1.Noc = competitor?.GetNocCode();
               competitorItem1.Club = isClub ? competitor?.GetClub() : string.Empty;
               competitorItem1.WarmupGroupNumber = scheduleTimeEntry.WarmupGroup;
               competitorItem1.TeamName = GetTeamName(competitorResult);
               competitorItem1.TeamStatus = GetTeamStatus(competitorResult, isTeamCompetition);
               competitorItem1.Result = GetResult(competitorResult, isTeamCompetition);
               // Status is read from the time entry's own CompetitorResult, while the other fields
               // come from the result found by start number.
               competitorItem1.Status = scheduleTimeEntry.CompetitorResult.Status.ToString();
               competitorItem1.JudgingDuringWarmup = scheduleTimeEntry.JudgingDuringWarmup;
            } else {
               switch (startListItem) {
                  case WarmupGroupItem warmupGroupItem: {
                     warmupGroupItem.WarmupGroupNumber = scheduleTimeEntry.WarmupGroup;
                     break;
                  }
               }
            }

            startListItem.OrderId = orderIndex++;
            response.StartList.Add(startListItem);
         }

         return response;
      }

      private static CurrentSkaterChanges CreateCurrentSkaterResponse() => new() { SelectedOrderId = 0 };

      /// <summary>
      /// Warmup and IceResurfacing entries map to their own item types; every other type becomes a
      /// CompetitorItem.
      /// </summary>
      private static StartListItem CreateStartListItem(TimeEntry scheduleTimeEntry) {
         switch (scheduleTimeEntry.Type) {
            case TimeEntry.Types.Warmup:  return new WarmupGroupItem();
            case TimeEntry.Types.IceResurfacing:  return new IceResurfacingItem();
         }

         return new CompetitorItem();
      }

      private static StartListChanges CreateStartListResponse() => new() { StartList = new List<StartListItem>() };
      /// <summary>
      /// Returns the first result with the start number, or null when there is none.
      /// </summary>
      private static CompetitorResult GetCompetitorResult(Segment? segment, int startNumber) => segment.CompetitorResults.FirstOrDefault(x => x.StartNumber == startNumber);

      /// <summary>
      /// The result is empty while the competitor still needs to run. Next comes a performance IRM,
      /// then an entry IRM (only outside team competitions), and otherwise the total score with two
      /// decimals in invariant culture, for example 85.456 gives "85.46".
      /// </summary>
      private string GetResult(CompetitorResult competitorResult, bool isTeamCompetition) {
         string result = string.Empty;
         if (competitorResult.NeedsToRun()) {
            return result;
         }

         if (competitorResult.Status != PerformanceStatus.Active) {
            result = OutputNames.GetInvalidResultMarkName(competitorResult.Status, OutputDescriptionType.ShortName);
         } else if (competitorResult.Entry.Status != EntryStatus.Active && !isTeamCompetition) {
            result = OutputNames.GetInvalidResultMarkName(competitorResult.Entry.Status, OutputDescriptionType.ShortName);
         } else {
            IExecutedProgramCalcBase calculation = ExecutedProgramCalcFactory.Create(competitorResult.ExecutedProgram);
            result = calculation.GetExecutedProgramValue().TotalScore.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            ExecutedProgramCalcFactory.Dispose(calculation);
         }

         return result;
      }

      /// <summary>
      /// Empty outside team competitions; otherwise the entry competitor's name followed by the NOC
      /// in parentheses.
      /// </summary>
      private static string GetTeamName(CompetitorResult competitorResult) => !competitorResult.ParentSegment.ParentCategory.ParentEvent.IsTeamCompetition
         ? string.Empty
         : $"{competitorResult.Entry.Competitor.GetName()} ({competitorResult.Entry.Competitor.GetNocCode()})";

      /// <summary>
      /// A team-level IRM, read from the entry status, takes precedence over a member IRM. When the
      /// entry competitor is not a Team, the member is null and the result is empty unless a team
      /// IRM applies.
      /// </summary>
      private string GetTeamStatus(CompetitorResult competitorResult, bool isTeamCompetition) {
         TeamMember? teamMember = (competitorResult.Entry.Competitor as Team)?.GetParticipatingTeamMember(competitorResult.ParentSegment, competitorResult.Competitor);
         if (competitorResult.HasTeamIrm(isTeamCompetition)) {
            return OutputNames.GetInvalidResultMarkName(competitorResult.Entry.Status, OutputDescriptionType.ShortName);
         }

         return teamMember?.HasTeamMemberIrm() == true ? OutputNames.GetInvalidResultMarkName(teamMember.Status, OutputDescriptionType.ShortName) : string.Empty;
      }
   }
}
