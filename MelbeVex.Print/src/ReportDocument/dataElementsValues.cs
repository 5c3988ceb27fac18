/*
 * Carries one element's values as text only: a BaseValue with Plus1 to Plus5 and Minus1 to Minus5,
 * and the element's name, abbreviations, type, category type and sort key. Because ElementSort is
 * a string, any ordering by it is textual, so "10" sorts before "9" unless it is padded.
 */
namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataElementsValues section; the property names are the section's column names.
    /// </summary>
    public class dataElementsValues
    {
        public string Abbreviation { get; set; }

        public string AbbreviationWithoutLevel { get; set; }

        public string BaseValue { get; set; }

        public string CategoryType { get; set; }

        public string ElementName { get; set; }

        public string ElementSort { get; set; }

        public string Minus1 { get; set; }

        public string Minus2 { get; set; }

        public string Minus3 { get; set; }

        public string Minus4 { get; set; }

        public string Minus5 { get; set; }

        public string Plus1 { get; set; }

        public string Plus2 { get; set; }

        public string Plus3 { get; set; }

        public string Plus4 { get; set; }

        public string Plus5 { get; set; }

        public string Type { get; set; }
    }
}
