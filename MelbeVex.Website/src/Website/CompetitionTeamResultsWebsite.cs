/*
 * Renders the team competition results page. One public method loads the event inside a session,
 * renders the page start, header picture, standings table and page end, and joins them.
 * BuildTeamStandingsModel turns the event's team ranking into that table: it picks the latest
 * started segment, asks the ranking factory for team ranks at that segment, and maps up to four
 * categories to numbered column positions. Each team row then gets a rank or invalid-result mark,
 * total points, dashes for segments the team has nobody in, and per-segment points from its
 * segment ranks. Static helpers raise legend flags on the model for each invalid-result status met
 * along the way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using MelbeVex.Website.Extension;
using MelbeVex.Website.Helper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.RazorEngine.Services;
using MelbeVex.Website.Models;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.Website.Website
{
    /// <summary>
    /// Collaborators are public settable properties, so all must be assigned before either public
    /// method runs; the shown code checks none of them for null.
    /// </summary>
    public class CompetitionTeamResultsWebsite : ICompetitionWebsite
    {
        public ILinkGenerator LinkGenerator { get; set; }
        public IPrintNamesGenerator NamesGenerator { get; set; }
        public IOutputNames OutputNames { get; set; }
        public IRazorTemplateService RazorTemplateService { get; set; }
        public ISessionManager SessionManager { get; set; }
        public IStyleGenerator StyleGenerator { get; set; }
        /// <summary>
        /// Supplies the ranking calculator; BuildTeamStandingsModel hands it the latest started
        /// segment and renders whatever ranks come back, in the order given.
        /// </summary>
        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }

        /// <summary>
        /// Builds the standings table for a team event. When no segment has started it returns a
        /// model with display flags, a style and an empty TeamResults list. Otherwise every row and
        /// column is filled from the ranks for the latest started segment. IndexWebsite calls this
        /// too, to embed the same table in the start page.
        /// </summary>
        public TeamStandingModel BuildTeamStandingsModel(CompetitionEvent teamCompetitionEvent)
        {
            var teamCompetitionSetting = teamCompetitionEvent.CompetitionSetting;
            // Drives ShowSecondRow, ShowQualified, the model-wide qualified flag, and the extra
            // columns 5–8 used for Men and Ladies categories.
            var isClubTeam = teamCompetitionSetting.CompetitionType == CompetitionType.ClubTeamEvent;

            var teamStandingModel = new TeamStandingModel
            {
                CategoryHeaderNames = new List<string>(),
                SegmentHeaderNames = new List<string>(),
                ShowClub = teamCompetitionSetting.PdfShowClub,
                ShowNation = teamCompetitionSetting.PdfShowNation,
                ShowSecondRow = isClubTeam,
                ShowQualified = !isClubTeam
            };

            // Ordered by StartTime so the loop below ends on the latest qualifying segment.
            var allSegments = teamCompetitionEvent.GetAllSegments().OrderBy(segment1 => segment1.StartTime).ToList();
            Segment finalSegment = null;

            // finalSegment is overwritten on each match, so it ends as the latest segment whose
            // starting order is ready and which has started or finished. With short segments at
            // 10:00 and 14:00 started and a free segment at 18:00 not yet started, the 14:00
            // segment is chosen.
            foreach (var teamSegment in allSegments.Where(teamSegment => teamSegment.IsStartingOrderReady() && (teamSegment.HasStarted() || teamSegment.IsFinished())))
            {
                finalSegment = teamSegment;
            }

            // Style and an empty list are set before the early return, so the template always gets
            // a non-null result list.
            teamStandingModel.ClassColor = StyleGenerator.GetHeaderStyleTeamEvent();
            teamStandingModel.TeamResults = new List<TeamResultEntry>();

            if (finalSegment == null)
                return teamStandingModel;

            // Free-segment headers appear only once the chosen segment is itself a free segment,
            // or in a club team event. Before that, the header row lists only the non-free
            // segments.
            var isFreeSegmentOrClubTeam = finalSegment.IsFreeSegment() || isClubTeam;
            teamStandingModel.IsFinal = isFreeSegmentOrClubTeam;

            // Maps a category Id to a column position 1–4, in the order of Categories. A fifth or
            // later category still adds its header names but gets no entry here. GetOrderIndex
            // then returns 0 for it, and its points land in no column.
            var categoryOrder = new Dictionary<int, int>();
            var orderIndex = 1;

            foreach (var category in teamCompetitionEvent.Categories)
            {
                foreach (var segment in category.Segments)
                    if (isFreeSegmentOrClubTeam || !segment.IsFreeSegment())
                        teamStandingModel.SegmentHeaderNames.Add(segment.ShortName);

                teamStandingModel.CategoryHeaderNames.Add(category.Name);

                // IsAvailableN tells the template which of the four category column groups exist.
                switch (orderIndex)
                {
                    case 1:
                        teamStandingModel.IsAvailable1 = true;
                        categoryOrder.Add(category.Id, orderIndex);
                        break;
                    case 2:
                        teamStandingModel.IsAvailable2 = true;
                        categoryOrder.Add(category.Id, orderIndex);
                        break;
                    case 3:
                        teamStandingModel.IsAvailable3 = true;
                        categoryOrder.Add(category.Id, orderIndex);
                        break;
                    case 4:
                        teamStandingModel.IsAvailable4 = true;
                        categoryOrder.Add(category.Id, orderIndex);
                        break;
                }

                orderIndex++;
            }

            // Stored for the template and also used below to replace a non-qualified team's total
            // with FNR.
            var isQualificationFinished = teamCompetitionEvent.AllQualificationSegmentsInTeamEventFinished();
            teamStandingModel.IsQualificationFinished = isQualificationFinished;

            // The calculator is built for the chosen segment; the iteration order of its ranks
            // becomes the row order of the table.
            var teamCalcRanking = TeamRankingCalcFactory.Create(finalSegment);
            var teamRanks = teamCalcRanking.Calculate();

            // Unordered list of every segment, used only for the dash pass.
            var segments = teamCompetitionEvent.GetAllSegments().ToList();

            // One flag per column position. It stays true until some team gets a non-empty mark in
            // a free segment of that category. After all rows exist, the flags are copied to every
            // row as IsPointsFinalEmptyN, so a final column counts as empty only when it is empty
            // for all teams.
            var oderOfSegmentIsValid1 = true;
            var oderOfSegmentIsValid2 = true;
            var oderOfSegmentIsValid3 = true;
            var oderOfSegmentIsValid4 = true;

            // 1-based row number passed to the line style generator. It advances for every row,
            // inactive teams included.
            var teamRankTableCount = 1;

            foreach (var teamRank in teamRanks)
            {
                var qualifiedForFinal = teamRank.FinalReached;
                // IsTeamQualified is model-wide. One team reaching the final, or any row at all in
                // a club team event, sets it, and nothing clears it.
                if (qualifiedForFinal || isClubTeam)
                {
                    teamStandingModel.IsTeamQualified = true;
                }

                string totalRank;
                // Active teams show their formatted rank. Any other status shows the
                // invalid-result mark, and CheckIrm raises the matching legend flag.
                if (teamRank.EntryStatus == EntryStatus.Active)
                {
                    totalRank = teamRank.TotalRank.ToWebsiteRank();
                }
                else
                {
                    totalRank = OutputNames.GetInvalidResultMarkName(teamRank.EntryStatus, OutputDescriptionType.PdfOutput);
                    CheckIrm(teamRank.EntryStatus, teamStandingModel);
                }

                // TotalPoints for an active team becomes FNR once qualification is finished and
                // the team did not reach the final; qualification done with FinalReached false
                // gives FNR. Otherwise it holds the formatted total. Inactive teams get an empty
                // string.
                var teamResultEntry = new TeamResultEntry
                {
                    Rank = totalRank,
                    TeamName = NamesGenerator.GetNameLongFrom(teamRank.Team),
                    ClassColor = StyleGenerator.GetStyleClassLineTeamEvent(teamRankTableCount),
                    TotalPoints = teamRank.EntryStatus == EntryStatus.Active
                        ? (teamStandingModel.IsQualificationFinished && !qualifiedForFinal ? "FNR" : teamRank.TotalTeamPoints.ToWebsitePoints())
                        : string.Empty,
                    Noc = teamRank.Team.GetNocCode(),
                    NationFlagLink = LinkGenerator.GetNocImageLink(teamRank.Team.GetNocCode()),
                    QualifiedForFinal = qualifiedForFinal ? "Q" : string.Empty
                };

                teamStandingModel.TeamResults.Add(teamResultEntry);
                teamRankTableCount++;

                // Teams that are not active keep only rank, name and nation; none of their segment
                // columns are filled.
                if (teamRank.EntryStatus != EntryStatus.Active)
                    continue;

                // Members of every accredited team, not only this row's team, decide whether a
                // segment kind is considered at all.
                var teamResult = teamCompetitionSetting.TeamAccreditations.Keys;
                var teamMembers = teamResult.SelectMany(team1 => team1.Members.Values).ToList();

                foreach (var segment in segments)
                {
                    // Short segments count only if some accredited member is in qualification, and
                    // free segments only if some member is in the final.
                    if (segment.IsShortSegment() && !teamMembers.Any(memberDto => memberDto.IsInQualification))
                        continue;
                    
                    if (segment.IsFreeSegment() && !teamMembers.Any(memberDto => memberDto.IsInFinal))
                        continue;

                    // Segments where this team has a participating member are left to the ranks
                    // pass below. A dash is written only where the team has nobody entered.
                    if (!(teamRank.Team.GetParticipatingTeamMembers(segment).Count <= 0)) continue;

                    var category = segment.ParentCategory;
                    // In a club team event, Men and Ladies categories use two columns per segment,
                    // N and N+4, so both columns get a dash.
                    var isSpecialCaseClub = isClubTeam && (category.Type == Category.Types.Men || category.Type == Category.Types.Ladies);
                    // Order 0, an unmapped category, matches no case, so nothing is written for
                    // it.
                    var order = GetOrderIndex(category, categoryOrder);

                    switch (order)
                    {
                        case 1:
                            if (segment.IsFreeSegment())
                            {
                                teamResultEntry.PointsFinal1 = "-";
                                if (isSpecialCaseClub)
                                    teamResultEntry.PointsFinal5 = "-";
                            }
                            else
                            {
                                teamResultEntry.PointsQualification1 = "-";
                                if (isSpecialCaseClub)
                                    teamResultEntry.PointsQualification5 = "-";
                            }
                            break;
                        case 2:
                            if (segment.IsFreeSegment())
                            {
                                teamResultEntry.PointsFinal2 = "-";
                                if (isSpecialCaseClub)
                                    teamResultEntry.PointsFinal6 = "-";
                            }
                            else
                            {
                                teamResultEntry.PointsQualification2 = "-";
                                if (isSpecialCaseClub)
                                    teamResultEntry.PointsQualification6 = "-";
                            }
                            break;
                        case 3:
                            if (segment.IsFreeSegment())
                            {
                                teamResultEntry.PointsFinal3 = "-";
                                if (isSpecialCaseClub)
                                    teamResultEntry.PointsFinal7 = "-";
                            }
                            else
                            {
                                teamResultEntry.PointsQualification3 = "-";
                                if (isSpecialCaseClub)
                                    teamResultEntry.PointsQualification7 = "-";
                            }
                            break;
                        case 4:
                            if (segment.IsFreeSegment())
                            {
                                teamResultEntry.PointsFinal4 = "-";
                                if (isSpecialCaseClub)
                                    teamResultEntry.PointsFinal8 = "-";
                            }
                            else
                            {
                                teamResultEntry.PointsQualification4 = "-";
                                if (isSpecialCaseClub)
                                    teamResultEntry.PointsQualification8 = "-";
                            }
                            break;
                    }
                }
                
                // Ranks are grouped by competitor, then sorted by SortOrder and grouped by
                // segment. Within each competitor and segment pair, the first rank fills the
                // primary column (1–4) and each later rank fills the secondary column (5–8). The
                // index restarts for every pair, so only a second rank of the same pair reaches
                // the secondary column.
                var teamRankSegmentsByCompetitor = teamRank.GetAllSegmentRanks().GroupBy(segmentRank => segmentRank.Competitor);

                foreach (var segmentRanks in teamRankSegmentsByCompetitor)
                {
                    var segmentRanksByOrderSegment = segmentRanks.OrderBy(segmentRank => segmentRank.SortOrder).GroupBy(segmentRank => segmentRank.Segment);
                    foreach (var segmentRank in segmentRanksByOrderSegment)
                    {
                        var rankIndexInGroup = 0;
                        foreach (var nsegmentRank in segmentRank)
                        {
                            var segment = nsegmentRank.Segment;
                            var competitorResult = nsegmentRank.CompetitorResult;
                            // Null when the competitor is not a participating member of this team
                            // in that segment; the second branch below then handles it as an
                            // invalid result.
                            var teamRankTeamMember = teamRank.Team.GetParticipatingTeamMember(segment, competitorResult.Competitor);
                            var teamResultEntryPoints = nsegmentRank.TeamPoints.ToWebsitePoints();

                            // Ranks in SegmentRanksUsed count toward the team total and are shown
                            // plain. Any other rank with points is shown in brackets.
                            var isRankInUse = teamRank.SegmentRanksUsed.Contains(nsegmentRank);

                            string teamResultEntryPointsMark = null;

                            // The bracket applies only to non-empty text: points text 12 from an
                            // unused rank becomes [12], while empty points stay empty rather than
                            // becoming [].
                            if (nsegmentRank.Status == PerformanceStatus.Active && teamRankTeamMember != null && teamRankTeamMember.Status == EntryStatus.Active)
                            {
                                teamResultEntryPointsMark = isRankInUse || string.IsNullOrEmpty(teamResultEntryPoints) ? teamResultEntryPoints : $"[{teamResultEntryPoints}]";
                            }
                            else if (teamRankTeamMember == null || teamRankTeamMember.Status != EntryStatus.Active)
                            {
                                // Member status is checked before performance status, so a missing
                                // or inactive member's mark takes precedence. A missing member
                                // passes a null status, and CheckIrm then sets no flag.
                                teamResultEntryPointsMark = OutputNames.GetInvalidResultMarkName(teamRankTeamMember?.Status, OutputDescriptionType.PdfOutput);
                                CheckIrm(teamRankTeamMember?.Status, teamStandingModel);
                            }
                            else if (nsegmentRank.Status != PerformanceStatus.Active)
                            {
                                // Reached only with an active member, so the mark reflects the
                                // performance status in this segment alone.
                                teamResultEntryPointsMark = OutputNames.GetInvalidResultMarkName(nsegmentRank.Status, OutputDescriptionType.PdfOutput);
                                CheckIrm(nsegmentRank.Status, teamStandingModel);
                            }

                            var orderOfSegment = GetOrderIndex(segment.ParentCategory, categoryOrder);

                            switch (orderOfSegment)
                            {
                                case 1:
                                    if (segment.IsFreeSegment())
                                    {
                                        // Only free-segment marks clear a column flag;
                                        // qualification columns have no such flag.
                                        if (!string.IsNullOrEmpty(teamResultEntryPointsMark))
                                            oderOfSegmentIsValid1 = false;

                                        // Index 0 is the first rank of this competitor and segment
                                        // pair; every later one writes the secondary column.
                                        if (rankIndexInGroup == 0)
                                            teamResultEntry.PointsFinal1 = teamResultEntryPointsMark;
                                        else
                                            teamResultEntry.PointsFinal5 = teamResultEntryPointsMark;
                                    }
                                    else
                                    {
                                        if (rankIndexInGroup == 0)
                                            teamResultEntry.PointsQualification1 = teamResultEntryPointsMark;
                                        else
                                            teamResultEntry.PointsQualification5 = teamResultEntryPointsMark;
                                    }
                                    break;
                                case 2:
                                    if (segment.IsFreeSegment())
                                    {
                                        if (!string.IsNullOrEmpty(teamResultEntryPointsMark))
                                            oderOfSegmentIsValid2 = false;

                                        if (rankIndexInGroup == 0)
                                            teamResultEntry.PointsFinal2 = teamResultEntryPointsMark;
                                        else
                                            teamResultEntry.PointsFinal6 = teamResultEntryPointsMark;
                                    }
                                    else
                                    {
                                        if (rankIndexInGroup == 0)
                                            teamResultEntry.PointsQualification2 = teamResultEntryPointsMark;
                                        else
                                            teamResultEntry.PointsQualification6 = teamResultEntryPointsMark;
                                    }
                                    break;
                                case 3:
                                    if (segment.IsFreeSegment())
                                    {
                                        if (!string.IsNullOrEmpty(teamResultEntryPointsMark))
                                            oderOfSegmentIsValid3 = false;

                                        if (rankIndexInGroup == 0)
                                            teamResultEntry.PointsFinal3 = teamResultEntryPointsMark;
                                        else
                                            teamResultEntry.PointsFinal7 = teamResultEntryPointsMark;
                                    }
                                    else
                                    {
                                        if (rankIndexInGroup == 0)
                                            teamResultEntry.PointsQualification3 = teamResultEntryPointsMark;
                                        else
                                            teamResultEntry.PointsQualification7 = teamResultEntryPointsMark;
                                    }
                                    break;
                                case 4:
                                    if (segment.IsFreeSegment())
                                    {
                                        if (!string.IsNullOrEmpty(teamResultEntryPointsMark))
                                            oderOfSegmentIsValid4 = false;

                                        if (rankIndexInGroup == 0)
                                            teamResultEntry.PointsFinal4 = teamResultEntryPointsMark;
                                        else
                                            teamResultEntry.PointsFinal8 = teamResultEntryPointsMark;
                                    }
                                    else
                                    {
                                        if (rankIndexInGroup == 0)
                                            teamResultEntry.PointsQualification4 = teamResultEntryPointsMark;
                                        else
                                            teamResultEntry.PointsQualification8 = teamResultEntryPointsMark;
                                    }
                                    break;
                            }
                            // Advances once per rank within the current competitor and segment
                            // group.
                            rankIndexInGroup++;
                        }
                    }
                }
            }

            // Done after all rows are built, because a column's emptiness is known only once every
            // team has been processed.
            foreach (var teamResultEntry in teamStandingModel.TeamResults)
            {
                teamResultEntry.IsPointsFinalEmpty1 = oderOfSegmentIsValid1;
                teamResultEntry.IsPointsFinalEmpty2 = oderOfSegmentIsValid2;
                teamResultEntry.IsPointsFinalEmpty3 = oderOfSegmentIsValid3;
                teamResultEntry.IsPointsFinalEmpty4 = oderOfSegmentIsValid4;
            }

            return teamStandingModel;
        }

        /// <summary>
        /// Builds the standalone team results page from four fragments in fixed order: page start,
        /// header picture, standings table, page end. Loading, model building and rendering all run
        /// inside one session and transaction. The transaction is rolled back at the end, so
        /// nothing done here is committed.
        /// </summary>
        public async Task<WebsiteResult> CreateCompetitionWebsite(int teamCompetitionId)
        {
            var result = new WebsiteResult();

            using (var session = SessionManager.GetSession())
            using (var tx = session.BeginTransaction())
            {
                var teamCompetition = session.Load<CompetitionEvent>(teamCompetitionId);
                var websiteName = LinkGenerator.GetTeamCompetitionLink();

                var beginWebsiteModel = BuildBeginWebsiteModel(teamCompetition);
                var beginWebsite = await RazorTemplateService.CompileAsync("BeginWebsiteTemplate", beginWebsiteModel);

                // The header picture template takes no model.
                var picture = await RazorTemplateService.CompileAsync("HeaderPictureTemplate", null);

                var teamStandingsModel = BuildTeamStandingsModel(teamCompetition);
                var teamResults = await RazorTemplateService.CompileAsync("TeamResultsTemplate", teamStandingsModel);

                var endWebsiteModel = BuildEndWebsiteModel();
                var endWebsite = await RazorTemplateService.CompileAsync("EndWebsiteTemplate", endWebsiteModel);

                var websiteContent = beginWebsite + picture + teamResults + endWebsite;
                result.WebsiteContent = websiteContent;
                result.WebsiteName = websiteName;

                // Rolled back rather than committed, since the page only reads data.
                await tx.RollbackAsync();
            }

            return result;
        }

        /// <summary>
        /// The year is the competition start date's year, formatted with the invariant culture.
        /// </summary>
        private static BeginWebsiteModel BuildBeginWebsiteModel(CompetitionEvent teamCompetitionEvent)
        {
            var competitionSetting = teamCompetitionEvent.CompetitionSetting;

            return new BeginWebsiteModel
            {
                Title = teamCompetitionEvent.Name,
                Year = competitionSetting.StartDate.Year.ToString(CultureInfo.InvariantCulture),
                Description = competitionSetting.GetName()
            };
        }

        private static EndWebsiteModel BuildEndWebsiteModel()
        {
            var currentTime = DateTime.Now;
            return new EndWebsiteModel
            {
                Copyright = currentTime.Year.ToString(),
                LastUpdate = currentTime.ToWebsiteDateWithTime()
            };
        }
        
        /// <summary>
        /// Raises legend flags for invalid entry statuses. Flags are only ever set, never cleared,
        /// so one affected row or member is enough for the legend to show. Null, Active and
        /// NotQualified leave the model unchanged, and both withdrawal kinds map to IsWithdrawn.
        /// </summary>
        private static void CheckIrm(EntryStatus? entryStatus, TeamStandingModel teamStandingModel)
        {
            if (entryStatus == null)
                return;

            switch (entryStatus)
            {
                case EntryStatus.Active:
                case EntryStatus.NotQualified:
                    break;
                case EntryStatus.Disqualified:
                    teamStandingModel.IsDisqualified = true;
                    break;
                case EntryStatus.DisqualifiedForUnsportsmanlike:
                    teamStandingModel.IsDisqualifiedForUnsportsmanlike = true;
                    break;
                case EntryStatus.EntryWithdrawn:
                    teamStandingModel.IsWithdrawn = true;
                    break;
                case EntryStatus.WithdrawnInClub:
                    teamStandingModel.IsWithdrawn = true;
                    break;
            }
        }

        /// <summary>
        /// Same as the entry-status overload, for a single performance. Null and Active change
        /// nothing.
        /// </summary>
        private static void CheckIrm(PerformanceStatus? performanceStatus, TeamStandingModel teamStandingModel)
        {
            if (performanceStatus == null)
                return;

            switch (performanceStatus)
            {
                case PerformanceStatus.Active:
                    break;
                case PerformanceStatus.WithDrawn:
                    teamStandingModel.IsWithdrawn = true;
                    break;
                case PerformanceStatus.Disqualified:
                    teamStandingModel.IsDisqualified = true;
                    break;
                case PerformanceStatus.DisqualifiedForUnsportsmanlike:
                    teamStandingModel.IsDisqualifiedForUnsportsmanlike = true;
                    break;
            }
        }

        /// <summary>
        /// Returns 0 for a category outside the first four, which every caller's switch ignores.
        /// </summary>
        private static int GetOrderIndex(Category category, IDictionary<int, int> categoryOrder)
        {
            return !categoryOrder.ContainsKey(category.Id) ? 0 : categoryOrder[category.Id];
        }
    }
}
