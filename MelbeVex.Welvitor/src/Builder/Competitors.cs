/*
 * Builds the list of competitor rows for one segment. Each row is a WelvitorCompetitorsDto with
 * start order, warmup group, music, scores, ranks, invalid-result marks and medals. CreateMessage
 * picks either a per-team ranking path or a per-category ranking path, and both also read the
 * segment's time schedule. Each ranked entry is turned into a DTO by calling its Accept method,
 * which dispatches back to the matching Visit overload here. A chain of Set methods then fills the
 * remaining fields. The factory and name-generator properties are not null-checked, so they must
 * be assigned before CreateMessage runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Welvitor.Builder.Interfaces;
using MelbeVex.Welvitor.Helper;
using MelbeVex.Welvitor.Schema;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;
using TimeEntry = MelbeVex.Infrastructure.DomainModel.TimeSchedule.TimeEntry;


namespace MelbeVex.Welvitor.Builder {
    /// <summary>
    /// Acts both as the message creator for its segment and as the visitor that maps each athlete
    /// kind to a DTO carrying IDs, TV names and NOC code.
    /// </summary>
    public class Competitors : ISegmentCreator, ICompetitorVisitor<WelvitorCompetitorsDto, Competitor> {
        private readonly Segment _segment;
        /// <summary>
        /// Running display-position counter for the non-team path. It is reset before each build
        /// and pre-incremented, so the first row that gets a position receives 1.
        /// </summary>
        private int _welvitorTotalDisplayPosOrder;

        public ICategoryRankCalcFactory CategoryRankingCalcFactory { get; set; }
        public IOutputNames OutputNames { get; set; }
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }
        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }
        public ITelevisionNamesGenerator TvNamesGenerator { get; set; }


        public Competitors(Segment segment) {
            _segment = segment;
        }

        /// <summary>
        /// A couple fills slot 1 with the lady and slot 2 with the man. An ID of 0 becomes an empty
        /// string rather than "0".
        /// </summary>
        public WelvitorCompetitorsDto Visit(Couple couple, Competitor competitor) {
            return new WelvitorCompetitorsDto {
                AthleteId1 = couple.Lady.Id != 0 ? couple.Lady.Id.ToString() : string.Empty,
                LongTvName1 = TvNamesGenerator.GetNameLongFrom(couple.Lady),
                ShortTvName1 = TvNamesGenerator.GetNameShortFrom(couple.Lady),
                AthleteId2 = couple.Man.Id != 0 ? couple.Man.Id.ToString() : string.Empty,
                LongTvName2 = TvNamesGenerator.GetNameLongFrom(couple.Man),
                ShortTvName2 = TvNamesGenerator.GetNameShortFrom(couple.Man),
                NocCode = couple.GetNocCode()
            };
        }

        /// <summary>
        /// A single skater fills only slot 1, so the slot 2 fields stay unassigned.
        /// </summary>
        public WelvitorCompetitorsDto Visit(Single single, Competitor competitor) {
            return new WelvitorCompetitorsDto {
                AthleteId1 = single.Person.Id != 0 ? single.Person.Id.ToString() : string.Empty,
                LongTvName1 = TvNamesGenerator.GetNameLongFrom(single.Person),
                ShortTvName1 = TvNamesGenerator.GetNameShortFrom(single.Person),
                NocCode = single.GetNocCode()
            };
        }

        /// <summary>
        /// Resolves which member of the team takes part in this segment and maps that member
        /// through its own Accept call. The team's NOC code then replaces the member's. Returns
        /// null when no member participates.
        /// </summary>
        public WelvitorCompetitorsDto Visit(Team team, Competitor competitor) {
            var teamMember = team.GetParticipatingCompetitor(_segment, competitor);
            if (teamMember == null)
                return null;
            // Re-dispatch means the member is mapped by whichever Visit overload matches its
            // concrete type.
            var welvitorCompetitorsDto = teamMember.Accept(this, competitor);
            welvitorCompetitorsDto.NocCode = team.GetNocCode();
            return welvitorCompetitorsDto;
        }

        /// <summary>
        /// A synchronized team is one unit, so its own ID and TV names go into slot 1.
        /// </summary>
        public WelvitorCompetitorsDto Visit(SynchronizedTeam synchronizedTeam, Competitor competitor) {
            return new WelvitorCompetitorsDto {
                AthleteId1 = synchronizedTeam.Id != 0 ? synchronizedTeam.Id.ToString() : string.Empty,
                LongTvName1 = TvNamesGenerator.GetNameLongFrom(synchronizedTeam),
                ShortTvName1 = TvNamesGenerator.GetNameShortFrom(synchronizedTeam),
                NocCode = synchronizedTeam.GetNocCode()
            };
        }

        /// <summary>
        /// The event-level team-competition flag decides which ranking source drives the rows.
        /// </summary>
        public IList CreateMessage() {
            return _segment.ParentCategory.ParentEvent.IsTeamCompetition
                ? CreateCompetitorTeamCompetition()
                : CreateCompetitorNonTeamCompetition();
        }

        private IList CreateCompetitorNonTeamCompetition() {
            var rankCalc = CategoryRankingCalcFactory.Create(_segment);
            // Keeps only category ranks that hold a rank for this segment; entries without one
            // produce no row.
            var categoryRanks = rankCalc.CalculateRanking("WELVITOR").Where(categoryRank => categoryRank.GetSegmentRank(_segment) != null);
            CategoryRankingCalcFactory.Dispose(rankCalc);

            var iSegmentScheduleCalc = SegmentScheduleCalcFactory.Create();
            var segmentSchedule = iSegmentScheduleCalc.CreateTimeSchedule(_segment);
            SegmentScheduleCalcFactory.Dispose(iSegmentScheduleCalc);

            var welvitorCompetitors = new List<WelvitorCompetitorsDto>();
            // Restarting the counter makes display positions begin at 1 for every message.
            _welvitorTotalDisplayPosOrder = 0;
            foreach (var categoryRank in categoryRanks) {
                var segmentRank = categoryRank.GetSegmentRank(_segment);
                var competitorResult = segmentRank?.CompetitorResult;
                WelvitorCompetitorsDto competitorDto = categoryRank.Competitor.Accept(this, competitorResult?.Competitor);
                SetGroupStartOrder(competitorDto, segmentSchedule, competitorResult);
                SetMusicDescription(competitorDto, segmentRank);
                SetTotalScoreDeduction(competitorDto, segmentRank);
                // The short-segment rank is taken from the same category type, so slot 1 always
                // shows the short segment even while the current segment is the free one.
                var shortSegmentRank = categoryRank.SegmentRanks.FirstOrDefault(x => x.Segment.IsShortSegment() && x.Segment.ParentCategory.Type == _segment.ParentCategory.Type);
                SetShortSegment(competitorDto, shortSegmentRank);
                // Must run before any later step that relies on the display counter, because it is
                // the only place the counter advances.
                SetNonTeamEventCategoryResults(competitorDto, categoryRank, segmentRank);
                SetNonTeamEventFreeSegmentStartValues(competitorDto, categoryRank);
                SetNonTeamEventFreeSegmentValues(competitorDto, categoryRank);
                SetNonTeamEventMedals(competitorDto, categoryRank);
                welvitorCompetitors.Add(competitorDto);
            }
            return welvitorCompetitors;
        }

        private IList CreateCompetitorTeamCompetition() {
            var iTeamRankingCalc = TeamRankingCalcFactory.Create(_segment);
            var iSegmentScheduleCalc = SegmentScheduleCalcFactory.Create();
            var segmentSchedule = iSegmentScheduleCalc.CreateTimeSchedule(_segment);
            SegmentScheduleCalcFactory.Dispose(iSegmentScheduleCalc);

            var teamRanks = iTeamRankingCalc.Calculate();
            var welvitorCompetitors = new List<WelvitorCompetitorsDto>();

            // Teams without a rank in this segment are skipped.
            foreach (var teamRank in teamRanks.Where(rank => rank.ContainsSegment(_segment))) {
                // First is safe here because the filter above guarantees the team contains this
                // segment.
                var segmentRank = teamRank.GetSegmentRanksFor(_segment).First();
                var competitorResult = segmentRank?.CompetitorResult;
                var competitorDto = teamRank.Team.Accept(this, competitorResult?.Competitor);
                // A null DTO means the team had no member in this segment, so no row is added.
                if (competitorDto != null) {
                    SetGroupStartOrder(competitorDto, segmentSchedule, competitorResult);
                    SetMusicDescription(competitorDto, segmentRank);
                    SetTotalScoreDeduction(competitorDto, segmentRank);
                    // In the team path the current segment's rank is passed as slot 1.
                    // SetTeamEventCategoryResults copies slot 1 into the totals, so this call has
                    // to come first.
                    SetShortSegment(competitorDto, segmentRank);
                    SetTeamEventCategoryResults(competitorDto, segmentRank);
                    SetTeamEventMedals(competitorDto, teamRank);
                    welvitorCompetitors.Add(competitorDto);
                }
            }
            return welvitorCompetitors;
        }

        /// <summary>
        /// Returns the 1-based position of the entry among competitor entries of the same warmup
        /// group, in schedule order, or 0 if no start number matches. Example: group 2 holds start
        /// numbers 7, 9 and 12, so start number 9 yields 2.
        /// </summary>
        private static int GetGroupStartOrder(TimeEntry timeEntry, SegmentSchedule segmentSchedule) {
            var startOrder = 1;
            var entries = segmentSchedule.Times.Where(entry => entry.Type == TimeEntry.Types.Competitor).Where(entryDto => entryDto.WarmupGroup == timeEntry.WarmupGroup).ToList();
            foreach (var entry in entries) {
                if (entry.StartNumber == timeEntry.StartNumber)
                    return startOrder;
                startOrder++;
            }
            return 0;
        }

        /// <summary>
        /// Ranks 1 to 3 map to medal names; any other rank, including 0, gives an empty string.
        /// </summary>
        private static string GetMedal(int rank) {
            switch (rank) {
                case 1:
                    return "Gold";
                case 2:
                    return "Silver";
                case 3:
                    return "Bronze";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Matches on start number across all schedule entries, not only competitor entries.
        /// </summary>
        private static TimeEntry GetTimeEntry(CompetitorResult competitorResult, SegmentSchedule segmentSchedule) {
            return segmentSchedule.Times.FirstOrDefault(x => x.StartNumber == competitorResult?.StartNumber);
        }

        /// <summary>
        /// A category counts as finished only when it has a last segment and that segment is
        /// finished; with no segments the answer is false.
        /// </summary>
        private static bool IsFinished(Category category) {
            var segment = category.GetLastSegment();
            return segment != null && segment.IsFinished();
        }

        /// <summary>
        /// StartOrder is null when there is no result. Group and GroupStartOrder become empty when
        /// no schedule entry matches, when the warmup group is 0, or when the group position is not
        /// found.
        /// </summary>
        private void SetGroupStartOrder(WelvitorCompetitorsDto welvitorCompetitorsDto, SegmentSchedule segmentSchedule, CompetitorResult competitorResult = null) {
            var timeEntry = GetTimeEntry(competitorResult, segmentSchedule);
            welvitorCompetitorsDto.StartOrder = competitorResult?.StartNumber.ToWelvitorInt();
            if (timeEntry is null) {
                welvitorCompetitorsDto.Group = string.Empty;
                welvitorCompetitorsDto.GroupStartOrder = string.Empty;
                return;
            }
            welvitorCompetitorsDto.Group = timeEntry.WarmupGroup != 0 ? timeEntry.WarmupGroup.ToString() : string.Empty;
            var groupStartOrder = GetGroupStartOrder(timeEntry, segmentSchedule);
            welvitorCompetitorsDto.GroupStartOrder = groupStartOrder != 0 ? groupStartOrder.ToString() : string.Empty;
        }

        /// <summary>
        /// Leaves MusicDescription untouched when there is no segment rank. Otherwise it uses the
        /// free or short music title for the participating member, resolved through the category
        /// type's music group, and uses empty for other segment types.
        /// </summary>
        private void SetMusicDescription(WelvitorCompetitorsDto welvitorCompetitorsDto, SegmentRank segmentRank = null) {
            if (segmentRank == null)
                return;
            var competitor = segmentRank.Competitor;
            var competitorResult = segmentRank.CompetitorResult;
            var segmentType = _segment.SegmentType;
            // For teams this resolves the member who skated, so the music comes from that member
            // and not from the team.
            var competitorForMusic = competitor.GetParticipatingCompetitor(_segment, competitorResult.Competitor);
            var musicGroup = AutoMapperExtensions.GetMusicGroupFromCategoryType(_segment.ParentCategory.Type);
            switch (segmentType) {
                case Segment.Types.Free:
                    welvitorCompetitorsDto.MusicDescription = competitorForMusic?.GetFreeMusic(musicGroup)?.Title;
                    break;
                case Segment.Types.Short:
                    welvitorCompetitorsDto.MusicDescription = competitorForMusic?.GetShortMusic(musicGroup)?.Title;
                    break;
                default:
                    welvitorCompetitorsDto.MusicDescription = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Chooses one of four outcomes in order. Ranked in both category and segment gives score,
        /// rank and the next display position. A non-active entry gives an invalid-result mark and
        /// a position. An active but unranked segment (not yet skated) gets blanks and consumes no
        /// position. Anything else gets a mark from the segment status and a position. Example:
        /// three ranked rows take 1 to 3, and a following withdrawn entry takes 4.
        /// </summary>
        private void SetNonTeamEventCategoryResults(WelvitorCompetitorsDto competitorDto, CategoryRank categoryRank, SegmentRank segmentRank = null) {
            // The "Q" mark appears only in a short segment and only for ranks marked as qualified.
            var hasToBeProcessed = _segment.IsShortSegment() && segmentRank?.QualifiedForNextRound == QualificationMark.Qualified;
            competitorDto.QualificationMark = hasToBeProcessed ? "Q" : string.Empty;
            if (categoryRank.Rank > 0 && segmentRank?.Rank > 0) {
                competitorDto.TotalScore = categoryRank.Score.ToWelvitorScore();
                competitorDto.TotalDisplayPos = (++_welvitorTotalDisplayPosOrder).ToWelvitorInt();
                competitorDto.TotalRank = categoryRank.Rank.ToWelvitorInt();
                return;
            }
            if (categoryRank.EntryStatus != EntryStatus.Active) {
                competitorDto.Irm = OutputNames.GetInvalidResultMarkName(categoryRank.EntryStatus, OutputDescriptionType.Abbreviation);
                competitorDto.TotalRank = string.Empty;
                competitorDto.TotalDisplayPos = (++_welvitorTotalDisplayPosOrder).ToWelvitorInt();
                return;
            }
            if (segmentRank != null && segmentRank.Status == PerformanceStatus.Active) {
                competitorDto.TotalRank = string.Empty;
                competitorDto.TotalDisplayPos = string.Empty;
                competitorDto.TotalScore = string.Empty;
                return;
            }
            // A null segment rank makes the comparison null rather than false, so the score is
            // empty. A score is shown only for a non-short segment whose status is neither NoPerf
            // nor WithDrawn.
            competitorDto.TotalScore = segmentRank?.Segment.IsShortSegment() == false
                                       && segmentRank.Status != PerformanceStatus.NoPerf
                                       && segmentRank.Status != PerformanceStatus.WithDrawn
                ? categoryRank.Score.ToWelvitorScore()
                : string.Empty;
            competitorDto.TotalDisplayPos = (++_welvitorTotalDisplayPosOrder).ToWelvitorInt();
            competitorDto.Irm = OutputNames.GetInvalidResultMarkName(segmentRank?.Status, OutputDescriptionType.Abbreviation);
            competitorDto.TotalRank = string.Empty;
        }

        /// <summary>
        /// Start values come from the first finished short segment, and only when that rank's
        /// status is active; otherwise all three fields are emptied.
        /// </summary>
        private static void SetNonTeamEventFreeSegmentStartValues(WelvitorCompetitorsDto welvitorCompetitorsDto, CategoryRank categoryRank) {
            var shortSegmentRank = categoryRank.SegmentRanks.FirstOrDefault(x => x.Segment.IsShortSegment() && x.Segment.IsFinished());
            if (shortSegmentRank != null && shortSegmentRank.Status == PerformanceStatus.Active) {
                welvitorCompetitorsDto.StartRank = shortSegmentRank.Rank.ToWelvitorInt();
                welvitorCompetitorsDto.StartDisplayPos = shortSegmentRank.SortOrder.ToWelvitorInt();
                welvitorCompetitorsDto.StartScore = shortSegmentRank.TotalScore.ToWelvitorScore();
                return;
            }
            welvitorCompetitorsDto.StartRank = string.Empty;
            welvitorCompetitorsDto.StartDisplayPos = string.Empty;
            welvitorCompetitorsDto.StartScore = string.Empty;
        }

        /// <summary>
        /// SegmentDescription2 is assigned only during a free segment and is left unchanged
        /// otherwise.
        /// </summary>
        private void SetNonTeamEventFreeSegmentValues(WelvitorCompetitorsDto competitorDto, CategoryRank categoryRank) {
            if (_segment.IsFreeSegment()) {
                competitorDto.SegmentDescription2 = _segment.Name;
            }
            // Uses the first free-segment rank whose result no longer needs to run, so slot 2
            // fills in once a skater has performed.
            var freeSegmentRank = categoryRank.SegmentRanks.FirstOrDefault(x => x.Segment.IsFreeSegment() && !x.CompetitorResult.NeedsToRun());
            if (freeSegmentRank != null) {
                competitorDto.SegmentScore2 = freeSegmentRank.TotalScore.ToWelvitorScore();
                competitorDto.SegmentRank2 = freeSegmentRank.Rank.ToWelvitorInt();
            } else {
                competitorDto.SegmentScore2 = string.Empty;
                competitorDto.SegmentRank2 = string.Empty;
            }
        }

        /// <summary>
        /// A medal is written only after the category's last segment is finished; before that the
        /// field is left as is.
        /// </summary>
        private void SetNonTeamEventMedals(WelvitorCompetitorsDto competitorDto, CategoryRank categoryRank) {
            if (IsFinished(_segment.ParentCategory)) {
                competitorDto.Medal = GetMedal(categoryRank.Rank);
            }
        }

        /// <summary>
        /// Without a short-segment rank all three slot 1 fields become null.
        /// </summary>
        private static void SetShortSegment(WelvitorCompetitorsDto competitorDto, SegmentRank shortSegmentRank = null) {
            competitorDto.SegmentScore1 = shortSegmentRank?.TotalScore.ToWelvitorScore();
            competitorDto.SegmentDescription1 = shortSegmentRank?.Segment.Name;
            competitorDto.SegmentRank1 = shortSegmentRank?.Rank.ToWelvitorInt();
        }

        /// <summary>
        /// The totals mirror slot 1. A display position is set only when there is either an
        /// invalid-result mark or a score, and it comes from the segment rank's sort order.
        /// </summary>
        private void SetTeamEventCategoryResults(WelvitorCompetitorsDto competitorDto, SegmentRank segmentRank = null) {
            competitorDto.Irm = OutputNames.GetInvalidResultMarkName(segmentRank?.Status, OutputDescriptionType.Abbreviation);
            competitorDto.TotalScore = competitorDto.SegmentScore1;
            competitorDto.TotalRank = competitorDto.SegmentRank1;
            if (!string.IsNullOrEmpty(competitorDto.Irm) || !string.IsNullOrEmpty(competitorDto.SegmentScore1)) {
                competitorDto.TotalDisplayPos = segmentRank?.SortOrder.ToWelvitorInt();
            } else {
                competitorDto.TotalDisplayPos = string.Empty;
            }
        }

        /// <summary>
        /// A team medal is awarded only once every segment of every category in the event is
        /// finished, and it is based on the team's overall rank.
        /// </summary>
        private void SetTeamEventMedals(WelvitorCompetitorsDto competitorsDto, TeamRank teamRank) {
            if (_segment.ParentCategory.ParentEvent.IsTeamCompetition && _segment.ParentCategory.ParentEvent.Categories.SelectMany(x => x.Segments).All(x => x.IsFinished())) {
                competitorsDto.Medal = GetMedal(teamRank.TotalRank);
            }
        }

        /// <summary>
        /// A null segment rank sets all four score fields to null; deductions use their own
        /// formatting.
        /// </summary>
        private static void SetTotalScoreDeduction(WelvitorCompetitorsDto competitorDto, SegmentRank segmentRank = null) {
            competitorDto.TotalElementsScore = segmentRank?.TotalElementScore.ToWelvitorScore();
            competitorDto.TotalComponentScore = segmentRank?.TotalComponentScore.ToWelvitorScore();
            competitorDto.TotalDeductions = segmentRank?.TotalDeductions.ToWelvitorDeduction();
            competitorDto.TotalSegmentScore = segmentRank?.TotalScore.ToWelvitorScore();
        }
    }
}
