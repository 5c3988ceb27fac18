/*
 * Row container keyed by ID and TieBreakId with a Points and Score pair per category, plus
 * TotalPoints, TotalScore and NOC. yn_PointsBold and yn_ScoreBold are strings like every other
 * column; nothing here ties them to the values they sit beside, and unset columns stay null.
 */
namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the tiebreaks section; the property names are the section's column names.
    /// </summary>
    public class tiebreaks
    {
        public string ID { get; set; }

        public string IceDancePoints { get; set; }

        public string IceDanceScore { get; set; }

        public string MenPoints { get; set; }

        public string MenScore { get; set; }

        public string NOC { get; set; }

        public string PairsPoints { get; set; }

        public string PairsScore { get; set; }

        public string TieBreakId { get; set; }

        public string TotalPoints { get; set; }

        public string TotalScore { get; set; }

        public string WomenPoints { get; set; }

        public string WomenScore { get; set; }

        public string yn_PointsBold { get; set; }

        public string yn_ScoreBold { get; set; }
    }
}
