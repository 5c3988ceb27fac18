/*
 * Row container keyed by ID whose points columns follow one pattern: a Pts prefix, then one of
 * Dan, Lad, Men or Pai, an optional 2, and a closing F or Q, with PtsTot and QualiFlag beside
 * them. All are strings with no logic, so PtsTot is not summed from the other columns here, and
 * unset columns stay null.
 */
namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataTeam section; the property names are the section's column names.
    /// </summary>
    public class dataTeam
    {
        public string ID { get; set; }

        public string PtsDan2F { get; set; }

        public string PtsDan2Q { get; set; }

        public string PtsDanF { get; set; }

        public string PtsDanQ { get; set; }

        public string PtsLad2F { get; set; }

        public string PtsLad2Q { get; set; }

        public string PtsLadF { get; set; }

        public string PtsLadQ { get; set; }

        public string PtsMen2F { get; set; }

        public string PtsMen2Q { get; set; }

        public string PtsMenF { get; set; }

        public string PtsMenQ { get; set; }

        public string PtsPai2F { get; set; }

        public string PtsPai2Q { get; set; }

        public string PtsPaiF { get; set; }

        public string PtsPaiQ { get; set; }

        public string PtsTot { get; set; }

        public string QualiFlag { get; set; }
    }
}
