namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// The printinfo.
    /// </summary>
    public class printinfo
    {
        /// <summary>
        /// Gets or sets the p_print.
        /// </summary>
        public string p_print { get; set; }

        /// <summary>
        /// Gets or sets the p_page.
        /// </summary>
        public string p_page { get; set; }

        /// <summary>
        /// Gets or sets the p_of.
        /// </summary>
        public string p_of { get; set; }

        /// <summary>
        /// Gets or sets the p_day.
        /// </summary>
        public string p_day { get; set; }

        /// <summary>
        /// Gets or sets the p_date.
        /// </summary>
        public string p_date { get; set; }

        /// <summary>
        /// Gets or sets the p_time.
        /// </summary>
        public string p_time { get; set; }

        /// <summary>
        /// Gets or sets the p_ rsc code.
        /// </summary>
        public string p_RSC_Code { get; set; }

        /// <summary>
        /// Gets or sets the p_ oris code.
        /// </summary>
        public string p_ORIS_Code { get; set; }

        /// <summary>
        /// Gets or sets the p_ version.
        /// </summary>
        public string p_Version { get; set; }

        /// <summary>
        /// Gets or sets the p_ correction.
        /// </summary>
        public string p_Correction { get; set; }

        /// <summary>
        /// Gets or sets the p_ test.
        /// </summary>
        public string p_Test { get; set; }
    }
}
