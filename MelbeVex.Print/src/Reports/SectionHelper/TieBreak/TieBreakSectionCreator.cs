/*
 * Builds the tie-break rows for the team segment result print. A factory set on
 * TeamRankingCalcFactory creates a ranking calculator for the constructor's segment, and a short
 * segment is ranked with its qualification calculation while others use the full one. Each team
 * whose tie-break rules apply becomes one tiebreaks row, holding its tie-break points, bold flags
 * and, when needed, scores, then per-category points and scores for men, ladies, pairs and ice
 * dance where present. Rows follow the order in which the calculator yields the teams.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.TieBreak
{
    [OrisCode(PrintTable.SegmentResultTeam)]
    public class TieBreakSectionCreator : ITieBreakSectionCreator
    {
        private readonly Segment _segment;

        public TieBreakSectionCreator(Segment segment)
        {
            _segment = segment;
        }

        /// <summary>
        /// Must be assigned before CreateTieBreakSection runs; a null factory throws on the Create
        /// call.
        /// </summary>
        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }

        #region ITieBreakSectionCreator Members

        public List<tiebreaks> CreateTieBreakSection()
        {
            var tieBreaks = new List<tiebreaks>();

            var tieBreakInfo = TeamRankingCalcFactory.Create(_segment);

            var teamRank = _segment.IsShortSegment() ? tieBreakInfo.CalculateQualification() : tieBreakInfo.Calculate();

            // tieBreakId holds the last TotalTeamPoints seen among tie-break teams and count the
            // number of distinct point groups so far; count sets how many asterisks a row gets.
            var tieBreakId = 0;
            var count = 0;

            foreach (var tr in teamRank)
            {
                if (tr.TieBreakInformation.TieBreakRulesAreUsed == false) continue;

                var t = new tiebreaks();
                // A new group starts when the points differ from the previous tie-break team's.
                // E.g. points 20, 20, 18 give "*", "*", "**"; since tieBreakId starts at 0, a
                // first team with 0 points gets an empty marker.
                if (tieBreakId != tr.TotalTeamPoints)
                {
                    tieBreakId = tr.TotalTeamPoints;
                    count++;
                }

                t.TieBreakId = string.Empty;
                t.TieBreakId = t.TieBreakId.PadRight(count, '*');

                t.NOC = tr.Team.Nation?.NocCode;
                t.ID = tr.Team.Id.ToPrintId();
                t.TotalPoints = tr.TieBreakInformation.TieBreakTeamPoints.ToPrintRankPoints();

                t.yn_ScoreBold = tr.TieBreakInformation.SegmentScoresBreakTie ? "y" : "n";
                t.yn_PointsBold = tr.TieBreakInformation.TeamPointsBreakTie ? "y" : "n";

                // Scores are filled only when needed to break the tie; otherwise TotalScore is
                // left unset.
                if (tr.TieBreakInformation.TieBreakSegmentScoresNeeded)
                    t.TotalScore = tr.TieBreakInformation.TieBreakSegmentsScore.ToPrintScore();

                tieBreaks.Add(t);

                // Without category details the row keeps only its team-level fields.
                if (tr.TieBreakInformation?.TieBreakCategories == null) continue;

                if (tr.TieBreakInformation.TieBreakCategories.ContainsKey(Category.Types.Men))
                {
                    t.MenPoints =
                        tr.TieBreakInformation.TieBreakCategories[Category.Types.Men].TeamPoints.ToPrintRankPoints();
                    if (tr.TieBreakInformation.TieBreakCategories[Category.Types.Men].SegmentScoreNeededForTieBreak)
                        t.MenScore =
                            tr.TieBreakInformation.TieBreakCategories[Category.Types.Men].SegmentScore.ToPrintScore();
                }

                if (tr.TieBreakInformation.TieBreakCategories.ContainsKey(Category.Types.Ladies))
                {
                    t.WomenPoints =
                        tr.TieBreakInformation.TieBreakCategories[Category.Types.Ladies].TeamPoints.ToPrintRankPoints();
                    if (tr.TieBreakInformation.TieBreakCategories[Category.Types.Ladies].SegmentScoreNeededForTieBreak)
                        t.WomenScore =
                            tr.TieBreakInformation.TieBreakCategories[Category.Types.Ladies].SegmentScore
                                .ToPrintScore();
                }

                if (tr.TieBreakInformation.TieBreakCategories.ContainsKey(Category.Types.Pairs))
                {
                    t.PairsPoints =
                        tr.TieBreakInformation.TieBreakCategories[Category.Types.Pairs].TeamPoints.ToPrintRankPoints();
                    if (tr.TieBreakInformation.TieBreakCategories[Category.Types.Pairs].SegmentScoreNeededForTieBreak)
                        t.PairsScore =
                            tr.TieBreakInformation.TieBreakCategories[Category.Types.Pairs].SegmentScore.ToPrintScore();
                }

                // Ice dance is handled last, so a missing key just ends this iteration.
                if (!tr.TieBreakInformation.TieBreakCategories.ContainsKey(Category.Types.IceDance)) continue;
                t.IceDancePoints =
                    tr.TieBreakInformation.TieBreakCategories[Category.Types.IceDance].TeamPoints.ToPrintRankPoints();
                if (tr.TieBreakInformation.TieBreakCategories[Category.Types.IceDance].SegmentScoreNeededForTieBreak)
                    t.IceDanceScore =
                        tr.TieBreakInformation.TieBreakCategories[Category.Types.IceDance].SegmentScore.ToPrintScore();
            }

            return tieBreaks;
        }

        #endregion
    }
}
