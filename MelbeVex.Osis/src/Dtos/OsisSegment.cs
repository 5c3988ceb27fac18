/*
 * Maps a whole segment: six wrapped lists for criteria, deductions, majority deductions,
 * officials, the start order and warm-up groups, plus string attributes for name, dates, times,
 * status and type. A missing wrapper element leaves its list null, while an empty wrapper yields
 * an empty list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    public class OsisSegment
    {
        [XmlArray("Criteria_List", IsNullable = false)]
        [XmlArrayItem("Criteria", IsNullable = false)]
        public List<OsisCriteria> Criterias { get; set; }

        [XmlArray("Deduction_List", IsNullable = false)]
        [XmlArrayItem("Deduction", IsNullable = false)]
        public List<OsisDeduction> DeductionList { get; set; }

        /// <summary>
        /// Expresses Majority_Deduction_List with XmlArray, the same XML shape that
        /// OsisSegmentRunning binds through the OsisMajorityDeductionList wrapper class.
        /// </summary>
        [XmlArray("Majority_Deduction_List", IsNullable = false)]
        [XmlArrayItem("Majority_Deduction", IsNullable = false)]
        public List<OsisMajorityDeduction> MajorityDeductionList { get; set; }

        /// <summary>
        /// Officials are read as OsisParticipant items under Official elements; attributes an
        /// official lacks stay null.
        /// </summary>
        [XmlArray("Segment_Official_List", IsNullable = false)]
        [XmlArrayItem("Official", IsNullable = false)]
        public List<OsisParticipant> SegmentOfficialList { get; set; }

        [XmlArray("Segment_Start_List", IsNullable = false)]
        [XmlArrayItem("Performance", IsNullable = false)]
        public List<OsisPerformance> SegmentStartList { get; set; }

        [XmlArray("Warmup_Group_List", IsNullable = false)]
        [XmlArrayItem("Warmup_Group", IsNullable = false)]
        public List<OsisWarmupGroup> WarmupGroupList { get; set; }

        [XmlAttribute("Abbreviation")] public string Abbreviation { get; set; }

        /// <summary>
        /// cat_id is lowercase, unlike the other attributes, and must match exactly.
        /// </summary>
        [XmlAttribute("cat_id")] public string CatId { get; set; }

        [XmlAttribute("Date")] public string Date { get; set; }

        [XmlAttribute("End")] public string End { get; set; }

        [XmlAttribute("ExtDt")] public string ExtDt { get; set; }

        [XmlAttribute("ID")] public string Id { get; set; }

        [XmlAttribute("Medal")] public string Medal { get; set; }

        [XmlAttribute("Name")] public string Name { get; set; }

        [XmlAttribute("Start")] public string Start { get; set; }

        [XmlAttribute("Status")] public string Status { get; set; }

        [XmlAttribute("Type")] public string Type { get; set; }
    }
}
