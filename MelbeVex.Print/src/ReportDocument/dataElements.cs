/*
 * String-only row container filled by JudgesDetailsElementsData.CreateDataElementsFrom, which sets
 * ID, ElementNo, ElementName, Info, Ref and J1 to J12 and leaves Description, Transition and every
 * _h column null. Ref and the J columns are looked up there by name through reflection, so
 * renaming one of them makes that lookup return null and the row building fail.
 */
namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataElements section; the property names are the section's column names.
    /// </summary>
    public class dataElements
    {
        public string Description { get; set; }

        public string ElementName { get; set; }

        public string ElementNo { get; set; }

        public string ID { get; set; }

        public string Info { get; set; }

        /// <summary>
        /// J1 to J12 take the grades stored under judge ids 1 to 12; a judge id past the grade
        /// count leaves its column null.
        /// </summary>
        public string J1 { get; set; }

        public string J10 { get; set; }

        public string J10_h { get; set; }

        public string J11 { get; set; }

        public string J11_h { get; set; }

        public string J12 { get; set; }

        public string J12_h { get; set; }

        public string J1_h { get; set; }

        public string J2 { get; set; }

        public string J2_h { get; set; }

        public string J3 { get; set; }

        public string J3_h { get; set; }

        public string J4 { get; set; }

        public string J4_h { get; set; }

        public string J5 { get; set; }

        public string J5_h { get; set; }

        public string J6 { get; set; }

        public string J6_h { get; set; }

        public string J7 { get; set; }

        public string J7_h { get; set; }

        public string J8 { get; set; }

        public string J8_h { get; set; }

        public string J9 { get; set; }

        public string J9_h { get; set; }

        /// <summary>
        /// Gets the grade stored under judge id 0.
        /// </summary>
        public string Ref { get; set; }

        public string Ref_h { get; set; }

        public string Transition { get; set; }
    }
}
