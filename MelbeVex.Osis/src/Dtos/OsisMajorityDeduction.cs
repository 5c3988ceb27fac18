/*
 * Holds majority deductions as a flat run of Majority_Deduction elements inside one wrapper
 * object, each with a count and an index kept as text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    public class OsisMajorityDeductionList
    {
        [XmlElement("Majority_Deduction")]
        public List<OsisMajorityDeduction> Deductions { get; set; }
    }

    public class OsisMajorityDeduction
    {
        [XmlAttribute("Ded_Count")] public string DedCount;

        [XmlAttribute("Index")] public string Index;
    }
}
