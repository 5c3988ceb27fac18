namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataScheduleNotes section; the property names are the section's column names.
    /// </summary>
    public class dataScheduleNotes
    {
        public string N_LngTitle { get; set; }

        public string N_Title { get; set; }

        public string N_TitleAttr { get; set; }

        public string N_Txt { get; set; }

        public string RSC_Code { get; set; }
    }
}
