namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataJudges section; the property names are the section's column names.
    /// </summary>
    public class dataJudges
    {
        public string City { get; set; }

        public string Function { get; set; }

        public string Headline { get; set; }

        public string JudgeNo { get; set; }

        public string NOC { get; set; }

        public string Name { get; set; }

        public string Nation { get; set; }
    }
}
