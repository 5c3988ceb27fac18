/*
 * Row container with no logic in which every value is a string. The Pc1 to Pc5 groups repeat one
 * shape: a _Name column, a _Fac column and _Fac_Lad, _Fac_Men and _Fac_Pai variants. Duration
 * likewise has Lad, Men and Pai variants next to the plain column, while SegmentFac stands alone.
 * Because factors and durations are text, nothing here parses, rounds or checks them, so they must
 * be formatted before assignment, and any column left unset stays null.
 */
namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataProto section; the property names are the section's column names.
    /// </summary>
    public class dataProto
    {
        public string ArenaSize { get; set; }

        public string Duration { get; set; }

        public string DurationLad { get; set; }

        public string DurationMen { get; set; }

        public string DurationPai { get; set; }

        public string Event { get; set; }

        public string IceCond { get; set; }

        public string NoEntries { get; set; }

        public string NoParti { get; set; }

        public string Pc1_Fac { get; set; }

        public string Pc1_Fac_Lad { get; set; }

        public string Pc1_Fac_Men { get; set; }

        public string Pc1_Fac_Pai { get; set; }

        public string Pc1_Name { get; set; }

        public string Pc2_Fac { get; set; }

        public string Pc2_Fac_Lad { get; set; }

        public string Pc2_Fac_Men { get; set; }

        public string Pc2_Fac_Pai { get; set; }

        public string Pc2_Name { get; set; }

        public string Pc3_Fac { get; set; }

        public string Pc3_Fac_Lad { get; set; }

        public string Pc3_Fac_Men { get; set; }

        public string Pc3_Fac_Pai { get; set; }

        public string Pc3_Name { get; set; }

        public string Pc4_Fac { get; set; }

        public string Pc4_Fac_Lad { get; set; }

        public string Pc4_Fac_Men { get; set; }

        public string Pc4_Fac_Pai { get; set; }

        public string Pc4_Name { get; set; }

        public string Pc5_Fac { get; set; }

        public string Pc5_Fac_Lad { get; set; }

        public string Pc5_Fac_Men { get; set; }

        public string Pc5_Fac_Pai { get; set; }

        public string Pc5_Name { get; set; }

        public string SegmentFac { get; set; }
    }
}
