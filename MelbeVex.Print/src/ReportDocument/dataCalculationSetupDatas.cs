/*
 * Holds one row of the dataCalculationSetupDatas section as plain string properties, with no logic
 * of its own.
 */
namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataCalculationSetupDatas section; the property names are the section's column names.
    /// </summary>
    public class dataCalculationSetupDatas
    {
        public string Calculation { get; set; }

        public string CategoryName { get; set; }

        public string CategoryType { get; set; }

        public string CheckSumElemTable { get; set; }

        public string CompetitionType { get; set; }

        public string Composition { get; set; }

        public string CreditForHighlight { get; set; }

        public string ElmXmlVersion { get; set; }

        public string Gender { get; set; }

        public string GeneralComponentFactor { get; set; }

        public string GeneralSegmentFactor { get; set; }

        public string InterpretationOfMusic { get; set; }

        public string Level { get; set; }

        public string Performance { get; set; }

        public string ProgramTime { get; set; }

        public string SegmentName { get; set; }

        /// <summary>
        /// Held as a string like every other column, so the segment id reaches the section as text.
        /// </summary>
        public string Segment_id { get; set; }

        public string SkatingSkills { get; set; }

        public string SoftwareVersion { get; set; }

        public string StartTime2ndHalf { get; set; }

        public string SysElmVersion { get; set; }

        /// <summary>
        /// Property names are the column names, so renaming this or VerficiationRulesSeason would
        /// rename the column.
        /// </summary>
        public string Transistions { get; set; }

        public string TrimmedMean { get; set; }

        public string VerficiationRulesSeason { get; set; }

        public string VerificationRule { get; set; }

        /// <summary>
        /// This is a string column rather than a bool, like the yn_ flags that ToPdfMessageDto
        /// compares with the string y.
        /// </summary>
        public string yn_pattern { get; set; }
    }
}
