namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataDeductionDescriptions section; the property names are the section's column names.
    /// </summary>
    public class dataDeductionDescriptions
    {
        public string DedEnteredBy { get; set; }

        public string DedName { get; set; }

        public string DedNum { get; set; }

        public string DedPoints { get; set; }

        public string ID { get; set; }
    }
}
