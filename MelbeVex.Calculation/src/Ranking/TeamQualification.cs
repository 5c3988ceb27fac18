/*
 * Decides, for each team in a ranking, whether its lead over every team below the qualifying
 * places is already too large to be caught, and stores that as the team's FinalReached flag. State
 * comes in through the DTO constructor or SetProperties, which derive the segment counts and the
 * count of teams still to compete. Calculate then walks TeamRanks, sets CurrentTeam and calls
 * SetQualified for each team. SetQualified rejects invalid or non-contending input and picks one
 * of three helpers by how many short segments and pending teams remain. The helpers compare the
 * current team's points with the best total a chasing team could still reach, using a per-segment
 * maximum chosen by competition type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Ranking
{
    /// <summary>
    /// Bestimmen, ob noch eine Mannschaft das Qualifikations-Limit erreichen kann
    /// </summary>
    public class TeamQualification : ITeamQualification
    {
        #region Private Properties

        private Segment CurrentSegment { get; set; }

        /// <summary>
        /// Team being judged; set by Calculate before each SetQualified call and read by all the
        /// private helpers.
        /// </summary>
        private TeamRank CurrentTeam { get; set; }

        private int NumberQualifiedForTeams { get; set; }

        private int SegmentsFinished { get; set; }

        /// <summary>
        /// Short segments not yet finished, always derived as SegmentsTotal minus SegmentsFinished.
        /// </summary>
        private int SegmentsLeft { get; set; }

        private int SegmentsTotal { get; set; }

        /// <summary>
        /// Entries still to compete in the current segment; zero means no entry of that segment is
        /// both unranked and Planned.
        /// </summary>
        private int TeamsLeft { get; set; }

        #endregion Private Properties

        #region Public Properties

        public ILoggingWrapper LoggingWrapper { get; set; }

        public IEnumerable<TeamRank> TeamRanks { get; set; }

        #endregion Public Properties

        /// <summary>
        /// Points one team can gain per segment; GetMaxPoints chooses among these by competition
        /// type.
        /// </summary>
        private const int OLY_MAX_POINTS = 10;
        private const int WTT_MAX_POINTS = 12;
        private const int YOG_MAX_POINTS = 8;

        #region Constructor

        public TeamQualification()
        {
        }

        public TeamQualification(TeamQualificationDto dto)
        {
            // A null DTO leaves every count at zero, so SegmentsTotal is 0 and SetQualified later
            // returns false for every team.
            if (dto == null)
            {
                return;
            }

            CurrentSegment = dto.CurrentSegment;
            TeamRanks = dto.TeamRanks;
            NumberQualifiedForTeams = dto.NumberQualifiedForTeams;
            SegmentsTotal = dto.SegmentsTotal;
            SegmentsFinished = dto.SegmentsFinished;
            SegmentsLeft = SegmentsTotal - SegmentsFinished;
            TeamsLeft = dto.TeamsLeft;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// LoggingWrapper must be set whenever TeamRanks is not null, because both log calls use it
        /// without a check. FinalReached is written on the TeamRank objects in place, so callers
        /// see the result through their own references.
        /// </summary>
        public void Calculate()
        {
            if (TeamRanks == null)
            {
                return;
            }

            var sb = new StringBuilder();
            sb.Append("TeamQualification: ");
            sb.Append("NumberQualifiedForTeams=");
            sb.Append(NumberQualifiedForTeams);
            sb.Append(" / SegmentsTotal=");
            sb.Append(SegmentsTotal);
            sb.Append(" / SegmentsFinished=");
            sb.Append(SegmentsFinished);
            sb.Append(" / SegmentsLeft=");
            sb.Append(SegmentsLeft);
            sb.Append(" / TeamsLeft=");
            sb.Append(TeamsLeft);

            LoggingWrapper.Info(sb.ToString());

            foreach (var rank in TeamRanks)
            {
                CurrentTeam = rank;
                // The helpers read the event settings of this segment and each chaser's entries
                // for it.
                CurrentTeam.FinalReached = SetQualified(CurrentSegment);
            }

            sb.Clear();
            sb.Append("TeamQualification TeamPoints: ");
            foreach (var rank in TeamRanks)
            {
                // The separator is skipped for the team with TotalRank 1, not for the first item
                // in the sequence, so the output starts without a separator only when the leader
                // comes first.
                sb.Append(rank.TotalRank == 1 ? "" : " / ");
                sb.Append(rank.TotalTeamPoints);
            }
            LoggingWrapper.Info(sb.ToString());
        }

        /// <summary>
        /// currentSegment must have ParentCategory and ParentEvent set, since the event supplies
        /// the qualifying count and the segment list.
        /// </summary>
        public void SetProperties(Segment currentSegment, IList<TeamRank> teamRanks)
        {
            CurrentSegment = currentSegment;
            TeamRanks = teamRanks;
            NumberQualifiedForTeams = currentSegment.ParentCategory.ParentEvent.NumberQualifiedForTeams;
            // Only short segments count. Example: three short segments with one finished gives
            // SegmentsTotal 3, SegmentsFinished 1 and SegmentsLeft 2.
            SegmentsTotal = currentSegment.ParentCategory.ParentEvent.GetAllSegments()
                .Where(x => x.IsShortSegment()).ToList()
                .Count;
            SegmentsFinished = currentSegment.ParentCategory.ParentEvent.GetAllSegments()
                .Where(x => x.IsShortSegment())
                .Where(x => x.IsFinished()).ToList()
                .Count;
            SegmentsLeft = SegmentsTotal - SegmentsFinished;
            // Counts segment entries of the current segment that have no rank yet and status
            // Planned; null entries are skipped because the comparison with null is false.
            TeamsLeft = teamRanks.Select(team => team[currentSegment])
                .SelectMany(segmentRanks => segmentRanks)
                .Count(segmentRank => segmentRank?.Rank <= 0 && segmentRank.Status == PerformanceStatus.Planned);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Guards run in order and any invalid count returns false; only a team with a positive
        /// TotalRank within the first NumberQualifiedForTeams places and entry status Active or
        /// TOP_HEAT is assessed further.
        /// </summary>
        private bool SetQualified(Segment segment)
        {
            //ungültige Eingabe
            if (CurrentTeam == null)
            {
                return false;
            }
            if (TeamRanks == null)
            {
                return false;
            }
            //keine Einträge
            if (!TeamRanks.Any())
            {
                return false;
            }
            //ungültige Zahl
            if (SegmentsFinished < 0)
            {
                return false;
            }
            //ungültige Zahl
            if (SegmentsTotal <= 0)
            {
                return false;
            }
            //mehr Durchgänge geschwommen als möglich
            if (SegmentsFinished > SegmentsTotal)
            {
                return false;
            }
            if (CurrentTeam.TotalRank <= 0)
            {
                return false;
            }
            var currentRank = CurrentTeam.TotalRank;
            //ungültige Zahl
            if (currentRank <= 0)
            {
                return false;
            }
            //ungültige Zahl
            if (NumberQualifiedForTeams <= 0)
            {
                return false;
            }
            //bereits weiter qualifiziert
            if (currentRank > NumberQualifiedForTeams)
            {
                return false;
            }

            //bereits weiter qualifiziert
            if (CurrentTeam.EntryStatus != EntryStatus.Active && CurrentTeam.EntryStatus != EntryStatus.TOP_HEAT)
            {
                return false;
            }
            //weniger Teilnehmer als zu qualifizieren
            if (TeamRanks.Count() <= NumberQualifiedForTeams)
            {
                // With no more teams than qualifying places nobody can be pushed out of them, so
                // Active teams qualify at once while TOP_HEAT teams do not.
                return CurrentTeam.EntryStatus == EntryStatus.Active;
            }
            //runde fertig
            if (SegmentsLeft <= 0 && TeamsLeft <= 0)
            {
                // Nothing remains to compete, so the current ranking is final and every team
                // reaching this point qualifies.
                return QualifiedRoundFinished();
            }
            //segment fertig
            if (SegmentsLeft > 0
                && TeamsLeft <= 0)
            {
                return QualifiedSegmentFinished(segment);
            }
            //segment läuft
            if (SegmentsLeft > 0)
            {
                // Teams still have to compete in the current segment, so chasers can still gain
                // points in it.
                return QualifiedSegmentRunning(segment);
            }

            // Reached when no short segments are left but entries are still Planned; no team is
            // marked yet.
            return false;
        }

        /// <summary>
        /// Computes the highest total any team outside the qualifying places could still reach and
        /// marks CurrentTeam only if its points exceed that strictly, so a tie does not qualify.
        /// With no such teams, the bound is only the points of later segments.
        /// </summary>
        private bool QualifiedSegmentRunning(Segment segment)
        {
            bool finalReached = false;
            var currentMaxPointsForPossibleTeamPoints = 0;
            var teamRanks = TeamRanks
                .Where(x => x.TotalRank > NumberQualifiedForTeams)
                .OrderBy(y => y.TotalSortOrder);
            var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
            int maxPoints = GetMaxPoints(competitionSetting);
            foreach (var rank in teamRanks)
            {
                var possibleTeamPoints = rank.TotalTeamPoints;
                var segmentRanks = rank[segment];
                //+ Anzahl Teams die noch Schwimmen wenn das Team noch nicht starten konnte, sonst maximale Punkte
                possibleTeamPoints += segmentRanks.Where(segmentRank => segmentRank?.Status == PerformanceStatus.Planned)
                    .Sum(segmentRank => segmentRank.Rank > 0 ? TeamsLeft : maxPoints);
                // For each Planned entry, one that already has a rank adds TeamsLeft and an
                // unranked one adds maxPoints. Example with maxPoints 10: a chaser with 15 points
                // and one unranked Planned entry reaches 25.
                currentMaxPointsForPossibleTeamPoints = Math.Max(possibleTeamPoints, currentMaxPointsForPossibleTeamPoints);
            }

            //Wenn das Team bereits im ersten Durchgang geschwommen ist dann maximale Punkte pro Segment addieren weil darauf kann kein Team mehr mehr gewinnen
            //1 weil Segment von dem obige Methode gerufen wird schon einberechnet wurde
            if (SegmentsLeft > 1)
            {
                // Continuing the example with SegmentsLeft 2: 25 + 10 * 1 = 35, so CurrentTeam
                // needs at least 36 points.
                currentMaxPointsForPossibleTeamPoints += maxPoints * (SegmentsLeft - 1);
            }

            if (CurrentTeam.TotalTeamPoints > currentMaxPointsForPossibleTeamPoints)
            {
                finalReached = true;
            }
            LoggingWrapper.Info("TeamQualification: QualifiedSegmentRunning / Rank=" + CurrentTeam.TotalRank + " / FinalReached=" + finalReached + " / Points=" + CurrentTeam.TotalTeamPoints);
            return finalReached;
        }

        /// <summary>
        /// Only the first team outside the qualifying places by TotalSortOrder is used, so the
        /// bound rests on that team's points alone; with no such team its points count as 0.
        /// </summary>
        private bool QualifiedSegmentFinished(Segment segment)
        {
            bool finalReached = false;
            var currentRankingTeamThatCanStillBeSwam = TeamRanks
                .Where(x => x.TotalRank > NumberQualifiedForTeams)
                .OrderBy(y => y.TotalSortOrder)
                .FirstOrDefault();
            var currentMaxPointsForPossibleTeamPoints = (currentRankingTeamThatCanStillBeSwam?.TotalTeamPoints).GetValueOrDefault();
            int maxPoints = GetMaxPoints(segment.ParentCategory.ParentEvent.CompetitionSetting);

            // Unlike the running case, all SegmentsLeft are added in full. Example with maxPoints
            // 12 and SegmentsLeft 1: a chaser on 20 gives 32, so CurrentTeam needs 33.
            var maxPointsCanBeStillSwam = maxPoints * SegmentsLeft;
            var maxPointsTeamStillCanAchieve = maxPointsCanBeStillSwam + currentMaxPointsForPossibleTeamPoints;
            if (CurrentTeam.TotalTeamPoints > maxPointsTeamStillCanAchieve)
            {
                finalReached = true;
            }

            LoggingWrapper.Info("TeamQualification: QualifiedSegmentFinished / Rank=" + CurrentTeam.TotalRank + " / FinalReached=" + finalReached + " / Points=" + CurrentTeam.TotalTeamPoints);
            return finalReached;
        }

        /// <summary>
        /// Always returns true; it only logs the decision for the current team.
        /// </summary>
        private bool QualifiedRoundFinished()
        {
            var finalReached = true;
            LoggingWrapper.Info("TeamQualification: QualifiedRoundFinished / Rank=" + CurrentTeam.TotalRank + " / FinalReached=" + finalReached + " / Points=" + CurrentTeam.TotalTeamPoints);

            return finalReached;
        }

        /// <summary>
        /// Defaults to 10 points. The IsuWorldTeamTrophy type raises it to 12, and a youth
        /// competition sets 8; the youth check runs last, so it wins even when the type is
        /// IsuWorldTeamTrophy.
        /// </summary>
        private static int GetMaxPoints(CompetitionSetting competitionSetting)
        {
            int maxPoints = OLY_MAX_POINTS;
            if (competitionSetting.CompetitionType == CompetitionType.IsuWorldTeamTrophy)
            {
                maxPoints = WTT_MAX_POINTS;
            }

            if (competitionSetting.IsYouthCompetition())
            {
                maxPoints = YOG_MAX_POINTS;
            }

            return maxPoints;
        }

        #endregion Private Methods
    }
}
