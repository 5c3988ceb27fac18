using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    public class OsisDeductionList
    {
        [XmlElement("Deduction")]
        public List<OsisDeduction> Deductions { get; set; } = new List<OsisDeduction>();
    }

    /// <summary>
    /// One deduction: its index in the feed's deduction list and how often it was given.
    /// </summary>
    public class OsisDeduction
    {
        [XmlAttribute("Ded_Count")] public string DedCount;

        [XmlAttribute("Index")] public string Index;
    }
}
