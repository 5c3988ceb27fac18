/*
 * Builds one points row per team for a team segment report and records legend types along the way.
 * CreateDataTeams gets team ranks from a calculator made by TeamRankingCalcFactory and hands the
 * calculator back to the factory at the end. For each rank it fills sixteen category-and-segment
 * columns through GetSegmentTeamPoints. That method turns the matching segment rank into points,
 * bracketed points, an invalid-result code, "-" or an empty string. Legend types are written to
 * LegendTypeCache, which the legend section creators read through HasLegendType. The cache is
 * cleared first, so only this run's entries remain.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Extensions;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.Legend;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataTeams
{
    [OrisCode(PrintTable.ocQuWettkampfmannschaft)]
    public class DataTeamSectionCreator : IDataTeamSectionCreator
    {
        private readonly Segment _segment;

        public ILegendTypeCache LegendTypeCache { get; set; }
        public Infrastructure.Common.IOutputNames OutputNames { get; set; }
        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }

        public DataTeamSectionCreator(Segment segment)
        {
            _segment = segment;
        }

        public IList<dataTeam> CreateDataTeams()
        {
            var dataTeams = new List<dataTeam>();

            // Clearing here drops legend types left from an earlier run, so the legend only lists
            // marks that appear in these rows.
            LegendTypeCache.Clear();

            var teamRankingCalc = TeamRankingCalcFactory.Create(_segment);
            // A short segment is ranked by the qualification calculation. Any other segment uses
            // the full calculation.
            var teamRanks = _segment.IsShortSegment() ? teamRankingCalc.CalculateQualification() : teamRankingCalc.Calculate();

            CompetitionSetting cp = _segment.ParentCategory.ParentEvent.CompetitionSetting;
            // The "2" columns (index 1, the second entrant of a category) are blanked for
            // OlympicWinterGames. The pairs and dance second columns are also blanked for
            // Trophy_of_Nations. QualiFlag shows "Q" for a team that reached the final, except in
            // Trophy_of_Nations.
            bool isTeams = cp.CompetitionType == CompetitionType.Trophy_of_Nations;
            bool isArtistic = cp.CompetitionType == CompetitionType.OlympicWinterGames;

            foreach (TeamRank teamRank in teamRanks)
            {
                var segmentRanks = teamRank.GetAllSegmentRanks().ToList();

                var teamData = new dataTeam
                {
                    ID = teamRank.Team.Id.ToString(),
                    PtsMenQ = GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Men, Segment.Types.Short),
                    PtsMenF = GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Men, Segment.Types.Free),
                    PtsLadQ = GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Ladies, Segment.Types.Short),
                    PtsLadF = GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Ladies, Segment.Types.Free),
                    PtsPaiQ = GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Pair, Segment.Types.Short),
                    PtsPaiF = GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Pair, Segment.Types.Free),
                    PtsDanQ = GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Dance, Segment.Types.Short),
                    PtsDanF = GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Dance, Segment.Types.Free),
                    PtsMen2Q = isArtistic ? string.Empty : GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Men, Segment.Types.Short, 1),
                    PtsMen2F = isArtistic ? string.Empty : GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Men, Segment.Types.Free, 1),
                    PtsLad2Q = isArtistic ? string.Empty : GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Ladies, Segment.Types.Short, 1),
                    PtsLad2F = isArtistic ? string.Empty : GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Ladies, Segment.Types.Free, 1),
                    PtsPai2Q = isArtistic || isTeams ? string.Empty : GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Pair, Segment.Types.Short, 1),
                    PtsPai2F = isArtistic || isTeams ? string.Empty : GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Pair, Segment.Types.Free, 1),
                    PtsDan2Q = isArtistic || isTeams ? string.Empty : GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Dance, Segment.Types.Short, 1),
                    PtsDan2F = isArtistic || isTeams ? string.Empty : GetSegmentTeamPoints(teamRank, segmentRanks, Category.Types.Dance, Segment.Types.Free, 1),
                    PtsTot = teamRank.TotalTeamPoints.ToPrintRankPoints(),
                    QualiFlag = teamRank.FinalReached && !isTeams ?
                                    "Q" :
                                    string.Empty
                };

                // The Qualified legend entry is recorded only when this report's segment is not a
                // free segment.
                if (teamRank.FinalReached && !_segment.IsFreeSegment())
                    LegendTypeCache.AddToLegend(Legend.LegendType.Qualified);

                dataTeams.Add(teamData);
            }

            // The calculator is handed back to the factory only after every row has been built.
            TeamRankingCalcFactory.Dispose(teamRankingCalc);

            return dataTeams;
        }

        /// <summary>
        /// Returns the text for one category and segment cell of a team, picking the index-th
        /// matching segment rank. The default index 0 is the first entrant and 1 is the second.
        /// </summary>
        private string GetSegmentTeamPoints(TeamRank teamRank, IEnumerable<SegmentRank> segmentRanks, Category.Types categoryType, Segment.Types segmentType, int index = 0)
        {
            // Matches are kept in the order GetAllSegmentRanks returned them, so that order
            // decides which entrant counts as first or second.
            var rankForSeg = segmentRanks.Where(x => x.Segment.SegmentType == segmentType && x.Segment.ParentCategory.Type == categoryType).ToList();

            SegmentRank rankCalcResult = null;
            // With one match and index 1, no rank is chosen and the method takes the fallback
            // branch below.
            if (rankForSeg.Count() > index)
                rankCalcResult = rankForSeg.ToList()[index];

            // No rank exists for this cell. The result is empty when the event has no such
            // segment, or when it is a short segment and no accredited member of any team is in
            // qualification. It is also empty when it is a free segment and no member is in the
            // final, or when this team has members taking part in that segment. Only when none of
            // these hold does the cell show "-".
            if (rankCalcResult == null)
            {
                CompetitionEvent ce = _segment.ParentCategory.ParentEvent;
                CompetitionSetting cp = ce.CompetitionSetting;

                Segment segment = ce.GetAllSegments().ToList().FirstOrDefault(
                    x => x.SegmentType == segmentType && x.ParentCategory.Type == categoryType);
                if (segment == null)
                    return string.Empty;

                // These are members from every accredited team, not just this one, so the check
                // asks whether the phase has started for anyone.
                var teamMembers = cp.TeamAccreditations.Keys.SelectMany(team1 => team1.Members.Values).ToList();

                if (segment.IsShortSegment())
                {
                    if (!teamMembers.Any(memberDto => memberDto.IsInQualification))
                        return string.Empty;
                }

                if (segment.IsFreeSegment())
                {
                    if (!teamMembers.Any(memberDto => memberDto.IsInFinal))
                        return string.Empty;
                }

                if (teamRank.Team.GetParticipatingTeamMembers(segment).Count > 0)
                    return string.Empty;

                if (teamRank.Team.GetParticipatingTeamMembers(segment).Count != 0)
                    return string.Empty;

                return "-";
            }

            var performance = rankCalcResult.Competitor as Team;
            var result = rankCalcResult.CompetitorResult;
            // teamMemberDto stays null when the competitor is not a Team, and that leads to the
            // empty-string exit further down.
            TeamMember teamMemberDto = performance?.GetParticipatingTeamMember(rankCalcResult.Segment, result.Competitor);

            // The status is recorded in the legend cache before any branch, so it reaches the
            // legend even when the cell ends up empty.
            rankCalcResult.Status.AddToLegend(LegendTypeCache);

            var teamPointStr = rankCalcResult.TeamPoints.ToPrintRankPoints();
            // This tells whether this rank's points count toward the team total.
            bool isUsedInTeamCalc = teamRank.SegmentRanksUsed.Contains(rankCalcResult);

            switch (rankCalcResult.Status)
            {
                // For official results of an accredited member, points outside the team total are
                // wrapped in the %5B and %5D markers. For example, unused points "8.00" become
                // "%5B8.00%5D". An empty points string is returned as it is.
                case Infrastructure.DomainModel.Performance.PerformanceStatus.Official:
                    if (teamMemberDto != null && teamMemberDto.Status == EntryStatus.Accredited)
                    {
                        if (!isUsedInTeamCalc && !string.IsNullOrEmpty(teamPointStr))
                            return string.Format("%5B{0}%5D", teamPointStr);
                        return teamPointStr;
                    }
                    break;
                // For disqualified or withdrawn results, an entry that is not accredited gives an
                // empty cell. Otherwise the cell shows the status code from OutputNames.
                case Infrastructure.DomainModel.Performance.PerformanceStatus.Disqualified:
                case Infrastructure.DomainModel.Performance.PerformanceStatus.DisqualifiedForUnsportsmanlike:
                case Infrastructure.DomainModel.Performance.PerformanceStatus.WithDrawn:
                    if (rankCalcResult.CompetitorResult.Entry.Status != EntryStatus.Accredited)
                        return string.Empty;
                    return OutputNames.GetInvalidResultMarkName(rankCalcResult.Status, Infrastructure.DomainModel.Performance.OutputDescriptionType.CodeDescription);
            }

            // This is reached for other statuses and for official results without an accredited
            // member. Such a cell shows the member's status code only when the member has an IRM.
            if (teamMemberDto == null || !teamMemberDto.HasTeamMemberIrm())
                return string.Empty;
            
            return OutputNames.GetInvalidResultMarkName(teamMemberDto.Status, Infrastructure.DomainModel.Performance.OutputDescriptionType.CodeDescription);
        }
    }
}
