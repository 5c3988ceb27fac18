namespace MelbeVex.Print.ReportDocument
{
    using DradeZa.CpUtility;

    /// <summary>
    /// One row of the Print section; the property names are the section's column names.
    /// </summary>
    public class Print
    {
        /// <summary>
        /// The column is named like the section; a member cannot carry its class's name.
        /// </summary>
        [CpColumnName("Print")]
        public string Print1 { get; set; }
    }
}
