/*
 * Presents a skater on the scoreboard. Every field, including start number, points to beat, rank
 * and season bests, is a preformatted string, so the receiver shows values as given without
 * parsing numbers.
 */
namespace ServiceContracts.ScoreBoard
{
    public class ShowPresentSkaterRequest
    {
        public string AccrediationId { get; set; }
        public string Birthdate { get; set; }
        public string Birthdate2 { get; set; }
        public string Coachnames { get; set; }
        public string Music { get; set; }
        public string Nation { get; set; }
        public string NocCode { get; set; }
        public string PointsToBeat { get; set; }
        public string RankAfterShortProgram { get; set; }
        public string ResultSystemCode { get; set; }
        public string SeasonBestInSegment { get; set; }
        public string SeasonBestTotal { get; set; }
        public string StartNumber { get; set; }
        public string TeamId { get; set; }
    }
}
