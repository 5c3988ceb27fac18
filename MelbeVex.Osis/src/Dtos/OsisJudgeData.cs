/*
 * Maps one judge's data block: three wrapped lists of criteria, deductions and elements, plus five
 * attributes kept as raw strings. XmlSerializer fills the list properties and the public fields in
 * the same way.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    public class OsisJudgeData
    {
        [XmlArray("Judge_Criteria_List", IsNullable = false)]
        [XmlArrayItem("Criteria", IsNullable = false)]
        public List<OsisCriteria> JudgeCriteriaList { get; set; }

        /// <summary>
        /// Items here are Deduction elements read as OsisMajorityDeduction, so each carries only
        /// Ded_Count and Index.
        /// </summary>
        [XmlArray("Judge_Deduction_List", IsNullable = false)]
        [XmlArrayItem("Deduction", IsNullable = false)]
        public List<OsisMajorityDeduction> JudgeDeductionList { get; set; }

        [XmlArray("Judge_Element_List", IsNullable = false)]
        [XmlArrayItem("Element", IsNullable = false)]
        public List<OsisElement> JudgeElementList { get; set; }

        [XmlAttribute("Judge_Enter")] public string JudgeEnter;

        [XmlAttribute("Judge_Criteria")] public string JudgeCriteria;

        [XmlAttribute("Judge_Elements")] public string JudgeElements;

        [XmlAttribute("Judge_No")] public string JudgeNo;

        [XmlAttribute("Reset")] public string Reset;
    }
}
