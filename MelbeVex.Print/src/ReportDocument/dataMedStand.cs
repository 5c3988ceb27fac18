/*
 * Row container whose columns come in groups sharing a prefix (Dan, Lad, Men, Mix, Pai, Tea, Tot),
 * each with the suffixes B, G, S and T, alongside the nation columns NOC, NOC_Sort and Nation and
 * the ranks Rank and RankT. All values are strings with no logic, so no totals are computed here:
 * the Tot columns hold whatever text the filler assigns, and unassigned columns stay null.
 */
namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataMedStand section; the property names are the section's column names.
    /// </summary>
    public class dataMedStand
    {
        public string DanB { get; set; }

        public string DanG { get; set; }

        public string DanS { get; set; }

        public string DanT { get; set; }

        public string LadB { get; set; }

        public string LadG { get; set; }

        public string LadS { get; set; }

        public string LadT { get; set; }

        public string MenB { get; set; }

        public string MenG { get; set; }

        public string MenS { get; set; }

        public string MenT { get; set; }

        public string MixB { get; set; }

        public string MixG { get; set; }

        public string MixS { get; set; }

        public string MixT { get; set; }

        public string NOC { get; set; }

        public string NOC_Sort { get; set; }

        public string Nation { get; set; }

        public string PaiB { get; set; }

        public string PaiG { get; set; }

        public string PaiS { get; set; }

        public string PaiT { get; set; }

        public string Rank { get; set; }

        public string RankT { get; set; }

        public string TeaB { get; set; }

        public string TeaG { get; set; }

        public string TeaS { get; set; }

        public string TeaT { get; set; }

        public string TotB { get; set; }

        public string TotG { get; set; }

        public string TotS { get; set; }

        public string TotT { get; set; }
    }
}
