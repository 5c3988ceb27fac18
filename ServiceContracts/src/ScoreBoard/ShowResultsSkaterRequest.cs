/*
 * Carries a skater's results for the scoreboard as preformatted strings: element, component,
 * segment and total scores, ranks, deductions, points to beat next, and previous best values.
 */
namespace ServiceContracts.ScoreBoard
{
    public class ShowResultsSkaterRequest
    {
        public string AccrediationId { get; set; }
        public string Deductions { get; set; }
        /// <summary>
        /// These are the only non-string fields, and they flag a new segment season best and a new
        /// total season best separately.
        /// </summary>
        public bool IsNewSeasonBest { get; set; }
        public bool IsNewTotalSeasonBest { get; set; }
        public string Nation { get; set; }
        public string NocCode { get; set; }
        public string PointsToBeatNext { get; set; }
        public string PreviousSeasonBest { get; set; }
        public string PreviousSegmentScore { get; set; }
        public string PreviousTotalSeasonBest { get; set; }
        public string ProgramComponentScore { get; set; }
        public string ResultSystemCode { get; set; }
        public string SegmentRank { get; set; }
        public string TeamId { get; set; }
        public string TechnicalElementScore { get; set; }
        public string TotalRank { get; set; }
        public string TotalScore { get; set; }
        public string TotalSegmentScore { get; set; }
    }
}
