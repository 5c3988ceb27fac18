namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// The header.
    /// </summary>
    public class header
    {
        /// <summary>
        /// Gets or sets the h_header 1.
        /// </summary>
        public string h_header1 { get; set; }

        /// <summary>
        /// Gets or sets the h_header 2.
        /// </summary>
        public string h_header2 { get; set; }

        /// <summary>
        /// Gets or sets the h_header 3.
        /// </summary>
        public string h_header3 { get; set; }
    }
}
