namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataRecords section; the property names are the section's column names.
    /// </summary>
    public class dataRecords
    {
        public string ID { get; set; }

        public string SBFreeNew { get; set; }

        public string SBFreeOld { get; set; }

        public string SBShortNew { get; set; }

        public string SBShortOld { get; set; }

        public string SBTotNew { get; set; }

        public string SBTotOld { get; set; }
    }
}
