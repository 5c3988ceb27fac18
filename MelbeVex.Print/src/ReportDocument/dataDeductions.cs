/*
 * Holds one row as string auto-properties with no logic, so every count, points value and judge
 * column must already be formatted text when assigned, and any column left unassigned stays null.
 * The class is only a container: nothing here validates, converts or orders the values.
 */
namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataDeductions section; the property names are the section's column names.
    /// </summary>
    public class dataDeductions
    {
        public string DedCount { get; set; }

        public string DedName { get; set; }

        public string DedNum { get; set; }

        public string DedPoints { get; set; }

        public string Ded_Detail { get; set; }

        public string FallInCount { get; set; }

        public string FallOutCount { get; set; }

        public string ID { get; set; }

        public string J1 { get; set; }

        public string J12 { get; set; }

        public string J2 { get; set; }

        public string J3 { get; set; }

        public string J4 { get; set; }

        public string J5 { get; set; }

        public string J6 { get; set; }

        public string J7 { get; set; }

        public string J8 { get; set; }

        public string J9 { get; set; }
    }
}
