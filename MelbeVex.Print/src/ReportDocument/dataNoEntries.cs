namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataNoEntries section; the property names are the section's column names.
    /// </summary>
    public class dataNoEntries
    {
        public string NOC { get; set; }

        public string Nation { get; set; }

        public string NoDance { get; set; }

        public string NoLadies { get; set; }

        public string NoMen { get; set; }

        public string NoPairs { get; set; }

        public string NoSys { get; set; }

        public string TeamFlag { get; set; }
    }
}
