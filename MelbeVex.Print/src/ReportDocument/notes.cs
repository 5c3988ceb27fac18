namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// The notes.
    /// </summary>
    public class notes
    {
        /// <summary>
        /// Gets or sets the n_ title.
        /// </summary>
        public string N_Title { get; set; }

        /// <summary>
        /// Gets or sets the n_ txt.
        /// </summary>
        public string N_Txt { get; set; }

        /// <summary>
        /// Gets or sets the n_ lng title.
        /// </summary>
        public string N_LngTitle { get; set; }

        /// <summary>
        /// Gets or sets the n_ title attr.
        /// </summary>
        public string N_TitleAttr { get; set; }

        /// <summary>
        /// Gets or sets the n_ txt_u.
        /// </summary>
        public string N_Txt_U { get; set; }
    }
}
