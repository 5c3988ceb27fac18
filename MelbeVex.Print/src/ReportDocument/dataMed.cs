namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataMed section; the property names are the section's column names.
    /// </summary>
    public class dataMed
    {
        public string Date { get; set; }

        public string Disc { get; set; }

        public string Event { get; set; }

        public string NOC { get; set; }

        public string Name { get; set; }

        public string Nation { get; set; }

        public string Rank { get; set; }

        public string TeamName { get; set; }
    }
}
