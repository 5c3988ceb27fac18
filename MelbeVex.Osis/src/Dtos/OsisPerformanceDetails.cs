/*
 * Maps the detail block for one performance: criteria and majority deductions as wrapped lists,
 * element and deduction lists as single nested objects, and score totals such as TES, TCS, Bonus
 * and Ded_Sum as string attributes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    public class OsisPerformanceDetails
    {
        [XmlArray("Criteria_List", IsNullable = false)]
        [XmlArrayItem("Criteria", IsNullable = false)]
        public List<OsisCriteria> CriteriaList { get; set; }

        [XmlArray("Majority_Deduction_List", IsNullable = false)]
        [XmlArrayItem("Majority_Deduction", IsNullable = false)]
        public List<OsisDeduction> MajorityDeductionList { get; set; }

        /// <summary>
        /// Deduction_List and Element_List are bound through their own wrapper types rather than
        /// XmlArray, so their inner item names come from those types.
        /// </summary>
        [XmlElement("Deduction_List")] public OsisDeductionList DeductionList;

        [XmlAttribute("Bonus")] public string Bonus { get; set; }

        [XmlAttribute("Ded_Sum")] public string DeductionSum { get; set; }

        [XmlElement("Element_List")] public OsisElementList ElementList { get; set; }

        [XmlAttribute("Points")] public string Points { get; set; }

        [XmlAttribute("TCS")] public string TechnicalComponentScore { get; set; }

        [XmlAttribute("TES")] public string TechnicalElementScore { get; set; }
    }
}
