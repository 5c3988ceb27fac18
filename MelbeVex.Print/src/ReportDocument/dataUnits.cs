namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataUnits section; the property names are the section's column names.
    /// </summary>
    public class dataUnits
    {
        public string FinalNotReached { get; set; }

        public string Header { get; set; }

        public string ID { get; set; }

        public string Rank { get; set; }

        public string SortOrder { get; set; }

        public string Type { get; set; }
    }
}
