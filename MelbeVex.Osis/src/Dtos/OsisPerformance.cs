/*
 * Maps one performance entry, used in start lists and segment results. Apart from the nested
 * planned-element list, everything is a string attribute, so points, ranks, start time and the
 * qualified flag arrive unparsed, and absent attributes stay null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    public class OsisPerformance
    {
        [XmlAttribute("ID")] public string Id;

        [XmlAttribute("Index")] public string Index;

        [XmlAttribute("PElmScore")] public string PelmScore;

        [XmlAttribute("Personal_Best")] public string PersonalBest;

        [XmlAttribute("Personal_Best_Tot")] public string PersonalBestTot;

        /// <summary>
        /// A public field rather than a property, but XmlSerializer binds it the same way; it stays
        /// null when Planned_Element_List is missing.
        /// </summary>
        [XmlArray("Planned_Element_List", IsNullable = false)]
        [XmlArrayItem("Element", IsNullable = false)]
        public List<OsisElement> PlannedElementList;

        [XmlAttribute("Points")] public string Points;

        [XmlAttribute("Points_Needed1")] public string PointsNeeded1;

        [XmlAttribute("Points_Needed2")] public string PointsNeeded2;

        [XmlAttribute("Points_Needed3")] public string PointsNeeded3;

        /// <summary>
        /// ID and Prf_ID are separate attributes that fill Id and PrfId; this class does not relate
        /// the two.
        /// </summary>
        [XmlAttribute("Prf_ID")] public string PrfId;

        [XmlAttribute("Qualified")] public string Qualified;

        [XmlAttribute("Rank")] public string Rank;

        [XmlAttribute("Season_Best")] public string SeasonBest;

        [XmlAttribute("Season_Best_Index")] public string SeasonBestIndex;

        [XmlAttribute("Season_Best_Rank")] public string SeasonBestRank;

        [XmlAttribute("Season_Best_Tot")] public string SeasonBestTot;

        [XmlAttribute("Season_Best_Tot_Index")] public string SeasonBestTotIndex;

        [XmlAttribute("Season_Best_Tot_Rank")] public string SeasonBestTotRank;

        [XmlAttribute("Start_Group_Number")] public string StartGroupNumber;

        [XmlAttribute("Start_Number")] public string StartNumber;

        [XmlAttribute("StartTime")] public string StartTime;

        [XmlAttribute("Status")] public string Status;
    }
}
