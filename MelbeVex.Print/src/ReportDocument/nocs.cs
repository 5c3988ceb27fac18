namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the nocs section; the property names are the section's column names.
    /// </summary>
    public class nocs
    {
        public string Country { get; set; }

        public string NOC { get; set; }

        public string NOC_Sort { get; set; }
    }
}
