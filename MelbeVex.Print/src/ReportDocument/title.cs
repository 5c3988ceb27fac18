namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// The title.
    /// </summary>
    public class title
    {
        /// <summary>
        /// Gets or sets the t_venue code.
        /// </summary>
        public string t_venueCode { get; set; }

        /// <summary>
        /// Gets or sets the t_date.
        /// </summary>
        public string t_date { get; set; }

        /// <summary>
        /// Gets or sets the t_ as of date.
        /// </summary>
        public string t_AsOf_Date { get; set; }

        /// <summary>
        /// Gets or sets the t_ as of time.
        /// </summary>
        public string t_AsOf_Time { get; set; }

        /// <summary>
        /// Gets or sets the t_ after x.
        /// </summary>
        public string t_AfterX { get; set; }

        /// <summary>
        /// Gets or sets the t_ after y.
        /// </summary>
        public string t_AfterY { get; set; }

        /// <summary>
        /// Gets or sets the t_start_time.
        /// </summary>
        public string t_start_time { get; set; }

        /// <summary>
        /// Gets or sets the t_end_time.
        /// </summary>
        public string t_end_time { get; set; }

        /// <summary>
        /// Gets or sets the t_segment name.
        /// </summary>
        public string t_segment_name { get; set; }

        /// <summary>
        /// Gets or sets the t_category name.
        /// </summary>
        public string t_category_name { get; set; }

        /// <summary>
        /// Gets or sets the t_event name.
        /// </summary>
        public string t_event_name { get; set; }
    }
}
