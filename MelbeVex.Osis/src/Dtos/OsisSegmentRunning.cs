/*
 * Maps a live-segment update keyed by a Segment_ID attribute. It mixes optional single children
 * (action, performance ranking, judge data, element, deduction and majority-deduction lists,
 * performance details) with wrapped result and start lists. Any part not present in a given
 * message stays null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    public class OsisSegmentRunning
    {
        [XmlElement("Action")] public OsisAction Action;

        [XmlElement("Prf_Ranking")] public OsisPrfRanking PrfRanking;

        [XmlElement("Judge_Data")] public OsisJudgeData JudgeData;

        [XmlElement("Element_List")] public OsisElementList ElementList;

        [XmlElement("Deduction_List")] public OsisDeductionList DeductionList;

        [XmlElement("Majority_Deduction_List")]
        public OsisMajorityDeductionList MajorityDeductionList;

        [XmlElement("Prf_Details")] public OsisPerformanceDetails PerformanceDetails;

        [XmlAttribute("Segment_ID")] public string SegmentId;

        [XmlArray("Category_Result_List", IsNullable = false)]
        [XmlArrayItem("Participant", IsNullable = false)]
        public List<OsisParticipant> CategoryResultList { get; set; }

        /// <summary>
        /// Segment_Result_List and Segment_Start_List both hold Performance items of the same type,
        /// so a result entry and a start entry differ only in which list holds them.
        /// </summary>
        [XmlArray("Segment_Result_List", IsNullable = false)]
        [XmlArrayItem("Performance", IsNullable = false)]
        public List<OsisPerformance> SegmentResultList { get; set; }

        [XmlArray("Team_Result_List", IsNullable = false)]
        [XmlArrayItem("Team", IsNullable = false)]
        public List<OsisTeam> TeamResultList { get; set; }

        [XmlArray("Segment_Start_List", IsNullable = false)]
        [XmlArrayItem("Performance", IsNullable = false)]
        public List<OsisPerformance> SegmentStartList { get; set; }
    }
}
