namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataRhythms section; the property names are the section's column names.
    /// </summary>
    public class dataRhythms
    {
        public string ID { get; set; }

        public string Musical { get; set; }

        public string Rhythm { get; set; }
    }
}
