namespace MelbeVex.Print.ReportDocument
{
    using DradeZa.CpUtility;

    /// <summary>
    /// The legend head.
    /// </summary>
    public class legendhead
    {
        /// <summary>
        /// Gets or sets the l_ titel.
        /// </summary>
        public string L_Titel { get; set; }

        /// <summary>
        /// Gets or sets the l_ columns.
        /// </summary>
        public string L_Columns { get; set; }
    }

    /// <summary>
    /// The legend.
    /// </summary>
    public class legend
    {
        /// <summary>
        /// Gets or sets the l_txt 1.
        /// </summary>
        public string l_txt1 { get; set; }

        /// <summary>
        /// Gets or sets the l_txt 1 titel.
        /// </summary>
        public string l_txt1titel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="legend"/> class.
        /// </summary>
        public legend()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="legend"/> class.
        /// </summary>
        /// <param name="abbreviation">
        /// The abbreviation.
        /// </param>
        /// <param name="title">
        /// The title.
        /// </param>
        public legend(string abbreviation, string title)
        {
            // The abbreviation goes into l_txt1 and the title into l_txt1titel, so callers must
            // pass them in that order.
            this.l_txt1 = abbreviation;
            this.l_txt1titel = title;
        }
    }

    /// <summary>
    /// The legend overview.
    /// </summary>
    public class legendoverview
    {
        /// <summary>
        /// Gets or sets the legendover views 1.
        /// </summary>
        [CpColumnName("legendoverview")]
        public string legendoverview1 { get; set; }
    }
}
