/*
 * Builds the team-competition ranking message for one segment and publishes it. SendRanking opens
 * an NHibernate session and transaction, reloads the segment by the constructor id, builds the
 * ranking, commits, and publishes only after the session is closed. CreateRankingFor sets the
 * current team, the event's category types and the per-team details. CreateTeamDetails takes team
 * ranks from a calculator supplied by the factory and turns each rank into lists of point strings
 * per category type: one dictionary for qualification (short segments) and one for final (all
 * other segments). The injected properties default to null! and are dereferenced, so they must be
 * assigned before any call.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Events.Categories;
using ServiceContracts.Publisher;

namespace MelbeVex.RunSegment.DtoConverter {
   public class RankingTeamMessageCreator : IRankingMessageCreator {
      /// <summary>
      /// Receives the finished ranking from SendRanking.
      /// </summary>
      private readonly ILive _live;
      private readonly int _segmentId;

      public IRunSegmentCache Cache { get; set; } = null!;
      public IMapper Mapper { get; set; } = null!;
      public IOutputNames OutputNames { get; set; } = null!;
      public IPrintNamesGenerator PrintNamesGenerator { get; set; } = null!;
      public ISessionManager SessionManager { get; set; } = null!;
      public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; } = null!;

      public RankingTeamMessageCreator(int segmentId, ILive live) {
         _segmentId = segmentId;
         _live = live;
      }

      /// <summary>
      /// refreshAnnouncer is copied into RefreshAnnouncerOnly. The publish call runs outside the
      /// using blocks, after Commit and after the session is disposed.
      /// </summary>
      public void SendRanking(bool refreshAnnouncer) {
         RankingTeam ranking;
         using (NHibernate.ISession session =  SessionManager.GetSession()) {
            using (NHibernate.ITransaction transaction = session.BeginTransaction()) {
               Segment segment = session.Get<Segment>(_segmentId);
               // For events that are not team competitions nothing is published, and the
               // transaction is disposed without Commit.
               if (!segment.ParentCategory.ParentEvent.IsTeamCompetition) {
                  return;
               }

               ranking = CreateRankingFor(segment);
               ranking.RefreshAnnouncerOnly = refreshAnnouncer;
               transaction.Commit();
            }
         }

         _live.PublishRankingTeamChanges(ranking);
      }

      // For team competition
      public RankingTeam CreateRankingFor(Segment segment) {
         // The response holds the current team id, every category type of the event and one detail
         // entry per team rank.
         RankingTeam response = new() {
            Details = new List<RankingDetailTeam>()
         };
         CompetitionEvent teamCompetitionEvent = segment.ParentCategory.ParentEvent;
         // The current competitor is the segment result whose id equals the cache's current id.
         // When none matches, CurrentTeamId falls back to 0.
         CompetitorResult currentCompetitor =
            segment.CompetitorResults.FirstOrDefault(competitorResult => competitorResult.Id == Cache.GetCurrentCompetitorResultId());
         response.CurrentTeamId = currentCompetitor?.Entry.Competitor.Id ?? 0;

         // Mapped in the event's category order with no Distinct, so two categories of the same
         // type give two equal entries.
         var allCategory = teamCompetitionEvent.Categories.Select(category => Mapper.Map<CategoryTypeDto>(category.Type)).ToList();
         response.AvailableCategories = allCategory;

         response.Details = CreateTeamDetails(teamCompetitionEvent, segment);
         return response;
      }

      /// <summary>
      /// For each team rank, "-" placeholders are added first for eligible segments the team did
      /// not take part in. Values from the rank's segment ranks are then appended to the same
      /// per-type lists.
      /// </summary>
      private IList<RankingDetailTeam> CreateTeamDetails(CompetitionEvent teamCompetitionEvent, Segment segment) {
         CompetitionSetting competitionSetting = teamCompetitionEvent.CompetitionSetting;
         List<Segment> allSegments = teamCompetitionEvent.GetAllSegments().ToList();
         List<RankingDetailTeam> detailRanking = new();

         // The calculator is built for the current segment and handed back to the factory once
         // every rank has been converted.
         ITeamRankingCalc teamRankingCalc = TeamRankingCalcFactory.Create(segment);
         foreach (TeamRank teamRank in teamRankingCalc.Calculate()) {
            RankingDetailTeam teamRankingItem = new() {
               Name = PrintNamesGenerator.GetNameLongFrom(teamRank.Team),
               Noc = teamRank.Team.GetNocCode(),
               QualifiedForFinalRound = teamRank.FinalReached,
               Rank = teamRank.TotalRank,
               TotalPoints = teamRank.TotalTeamPoints,
               TeamId = teamRank.Team.Id,
               PointsFinal = new Dictionary<CategoryTypeDto, IList<string>>(),
               PointsQualification = new Dictionary<CategoryTypeDto, IList<string>>(),
               IrmStatus = OutputNames.GetInvalidResultMarkName(teamRank.EntryStatus, OutputDescriptionType.ShortName),
               SortOrder = teamRank.TotalSortOrder
            };

            // Gathers the members of every accredited team, not only this team's members, so the
            // checks below apply across the whole event.
            var allMembers = competitionSetting.TeamAccreditations.Keys.SelectMany(team1 => team1.Members.Values).ToList();

            foreach (Segment segmentAll in allSegments) {
               // A short segment gets no placeholder when no accredited member is marked
               // IsInQualification. A free segment gets none when no member is marked IsInFinal.
               if (segmentAll.IsShortSegment()) {
                  if (!allMembers.Any(memberDto => memberDto.IsInQualification)) {
                     continue;
                  }
               }
               if (segmentAll.IsFreeSegment()) {
                  if (!allMembers.Any(memberDto => memberDto.IsInFinal)) {
                     continue;
                  }
               }


               // Segments where this team has participating members are skipped here, because
               // their values come from the segment ranks below.
               if (teamRank.Team.GetParticipatingTeamMembers(segmentAll).Count > 0) {
                  continue;
               }

               Category category = segmentAll.ParentCategory;
               CategoryTypeDto categoryType = Mapper.Map<CategoryTypeDto>(category.Type);
               // If a team sits out two short segments of the same category type,
               // PointsQualification for that type becomes ["-", "-"].
               if (segmentAll.IsShortSegment()) {
                  IDictionary<CategoryTypeDto, IList<string>> points = teamRankingItem.PointsQualification;
                  if (points.ContainsKey(categoryType)) {
                     points[categoryType].Add("-");
                  }
                  else {
                     teamRankingItem.PointsQualification.Add(categoryType, new List<string> { "-" });
                  }
               }
               else {
                  // Segments that are not short, free ones included, are written to PointsFinal.
                  IDictionary<CategoryTypeDto, IList<string>> points = teamRankingItem.PointsFinal;
                  if (points.ContainsKey(categoryType)) {
                     points[categoryType].Add("-");
                  }
                  else {
                     teamRankingItem.PointsFinal.Add(categoryType, new List<string> { "-" });
                  }
               }
            }

            foreach (SegmentRank segmentRank in teamRank.GetAllSegmentRanks()) {
               CompetitorResult competitorResult = segmentRank.CompetitorResult;
               CategoryTypeDto type = Mapper.Map<CategoryTypeDto>(segmentRank.Segment.ParentCategory.Type);
               TeamMember? teamMember = teamRank.Team.GetParticipatingTeamMember(segmentRank.Segment, competitorResult.Competitor);
               // Precedence: a performance status other than Active gives its IRM short name;
               // otherwise a team-member IRM gives the member's IRM name; otherwise positive
               // TeamPoints become invariant-culture text; otherwise the result is empty. For
               // example, 10 points give "10" and 0 points give "".
               string tempResult = competitorResult.Status != PerformanceStatus.Active
                  ? OutputNames.GetInvalidResultMarkName(competitorResult.Status, OutputDescriptionType.ShortName)
                  : teamMember?.HasTeamMemberIrm() == true
                     ? OutputNames.GetInvalidResultMarkName(teamMember.Status, OutputDescriptionType.ShortName)
                     : segmentRank.TeamPoints > 0
                        ? segmentRank.TeamPoints.ToString(System.Globalization.CultureInfo.InvariantCulture)
                        : string.Empty;
               // Uses the same short/final split as the placeholders, so each type's list holds
               // placeholders first and then these values.
               if (segmentRank.Segment.IsShortSegment()) {
                  IDictionary<CategoryTypeDto, IList<string>> points = teamRankingItem.PointsQualification;
                  if (points.ContainsKey(type)) {
                     points[type].Add(tempResult);
                  }
                  else {
                     teamRankingItem.PointsQualification.Add(type, new List<string> { tempResult });
                  }
               }
               else {
                  IDictionary<CategoryTypeDto, IList<string>> points = teamRankingItem.PointsFinal;
                  if (points.ContainsKey(type)) {
                     points[type].Add(tempResult);
                  }
                  else {
                     teamRankingItem.PointsFinal.Add(type, new List<string> { tempResult });
                  }
               }
            }
            detailRanking.Add(teamRankingItem);
         }

         TeamRankingCalcFactory.Dispose(teamRankingCalc);
         return detailRanking;
      }
   }
}
