/*
 * Row container keyed by ID that holds several variants of a name: PName1, PName2, SCBName1 to
 * SCBName3, TVName1, TVName2 and TVFamilyName each have a Cut twin, next to PasspName, WFName and
 * WNAme, four ISUNo columns, the nation columns and DoB. Every property is a plain string, so a
 * Cut column is not derived from its full twin here and nothing keeps the pair consistent. DoB is
 * text too, and its format is whatever the filler writes; unassigned columns stay null.
 */
namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataNames section; the property names are the section's column names.
    /// </summary>
    public class dataNames
    {
        public string AccreditationNumber { get; set; }

        public string DoB { get; set; }

        public string Function { get; set; }

        public string Gender { get; set; }

        public string ID { get; set; }

        public string ISUNo { get; set; }

        public string ISUNoCpl { get; set; }

        public string ISUNoLad { get; set; }

        public string ISUNoMan { get; set; }

        public string NOC { get; set; }

        public string NOC_Sort { get; set; }

        public string PName1 { get; set; }

        public string PName1Cut { get; set; }

        public string PName2 { get; set; }

        public string PName2Cut { get; set; }

        public string PasspName { get; set; }

        public string SCBName1 { get; set; }

        public string SCBName1Cut { get; set; }

        public string SCBName2 { get; set; }

        public string SCBName2Cut { get; set; }

        public string SCBName3 { get; set; }

        public string SCBName3Cut { get; set; }

        public string TVFamilyName { get; set; }

        public string TVFamilyNameCut { get; set; }

        public string TVName1 { get; set; }

        public string TVName1Cut { get; set; }

        public string TVName2 { get; set; }

        public string TVName2Cut { get; set; }

        public string WFName { get; set; }

        public string WNAme { get; set; }
    }
}
