/*
 * Holds one row of the dataAthlete section as plain string properties with no logic. Every number,
 * date and flag arrives already formatted by whatever fills it, and a column left unset stays
 * null.
 */
namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataAthlete section; the property names are the section's column names.
    /// </summary>
    public class dataAthlete
    {
        /// <summary>
        /// Club and ClubShort are independent columns, so no short form is derived here; the same
        /// holds for Club2 and Club2Short.
        /// </summary>
        public string Club { get; set; }

        public string Club2 { get; set; }

        public string Club2Short { get; set; }

        public string ClubShort { get; set; }

        public string Coach { get; set; }

        /// <summary>
        /// Dates are kept as text in whatever format the filler wrote. DoB2 is a separate column
        /// with no link to DoB in this class.
        /// </summary>
        public string DoB { get; set; }

        public string DoB2 { get; set; }

        public string Event { get; set; }

        public string Event2 { get; set; }

        public string Factored_Tot_Comp_Score { get; set; }

        public string Final_Flag { get; set; }

        public string FirstName { get; set; }

        public string Gender { get; set; }

        public string Group { get; set; }

        /// <summary>
        /// Height, Height_ft and Height_m are three independent columns, and nothing here converts
        /// between them.
        /// </summary>
        public string Height { get; set; }

        public string Height_ft { get; set; }

        public string Height_m { get; set; }

        public string ID { get; set; }

        public string ISU_Points { get; set; }

        public string ISU_Rank { get; set; }

        public string LastName { get; set; }

        public string Legend { get; set; }

        public string Music { get; set; }

        public string Music_f { get; set; }

        public string NOC { get; set; }

        public string NOC_Count { get; set; }

        /// <summary>
        /// Like NOC_Count, this value is held as text, not as a number.
        /// </summary>
        public string NOC_Sort { get; set; }

        public string Name { get; set; }

        public string Nation { get; set; }

        public string Part { get; set; }

        public string Pts { get; set; }

        public string Qual_Flag { get; set; }

        public string Rank { get; set; }

        public string RankFree { get; set; }

        public string RankShort { get; set; }

        public string SeqNo { get; set; }

        public string StartNo { get; set; }

        public string Status { get; set; }

        public string TeamName { get; set; }

        public string TeamPtsQ { get; set; }

        public string TecBonus { get; set; }

        public string TieFlag { get; set; }

        /// <summary>
        /// The totals are separate columns from the component columns, and nothing here keeps them
        /// consistent with each other.
        /// </summary>
        public string Tot_Deductions { get; set; }

        public string Tot_Element_Score { get; set; }

        public string Tot_Segment_Score { get; set; }

        /// <summary>
        /// The component scores occupy five fixed columns, Unfac_component1 to Unfac_component5,
        /// and any column that isn't set stays null.
        /// </summary>
        public string Unfac_component1 { get; set; }

        public string Unfac_component2 { get; set; }

        public string Unfac_component3 { get; set; }

        public string Unfac_component4 { get; set; }

        public string Unfac_component5 { get; set; }

        public string VarBonus { get; set; }
    }
}
