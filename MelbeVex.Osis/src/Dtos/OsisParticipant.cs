/*
 * Describes one person entry in the XML, used for athletes, officials and category-result
 * participants. Every attribute is kept as an unparsed string, so numbers, dates and ranks must be
 * converted by whoever reads them. Any attribute absent from the XML stays null, and null
 * attributes are left out when writing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    public class OsisParticipant
    {
        /// <summary>
        /// Recursive: a participant may carry nested Athlete entries of the same type, so an entry
        /// can list member athletes. The list stays null when Athlete_List is absent and becomes
        /// empty when the wrapper has no children.
        /// </summary>
        [XmlArray("Athlete_List", IsNullable = false)]
        [XmlArrayItem("Athlete", IsNullable = false)]
        public List<OsisParticipant> Athletes { get; set; }

        [XmlAttribute("Club")] public string Club { get; set; }

        [XmlAttribute("Coach")] public string Coach { get; set; }

        /// <summary>
        /// Date_Of_Birth is not parsed as a date; the text keeps whatever format the sender wrote.
        /// </summary>
        [XmlAttribute("Date_Of_Birth")] public string DateOfBirth { get; set; }

        [XmlAttribute("EntNum")] public string EntNum { get; set; }

        [XmlAttribute("ExtRef")] public string ExtRef { get; set; }

        [XmlAttribute("Family_Name")] public string FamilyName { get; set; }

        [XmlAttribute("Full_Name")] public string FullName { get; set; }

        [XmlAttribute("Function")] public string Function { get; set; }

        [XmlAttribute("Gender")] public string Gender { get; set; }

        [XmlAttribute("Given_Name")] public string GivenName { get; set; }

        [XmlAttribute("ID")] public string Id { get; set; }

        [XmlAttribute("Index")] public string Index { get; set; }

        [XmlAttribute("Initial")] public string Initial { get; set; }

        [XmlAttribute("Initial_Name")] public string InitialName { get; set; }

        [XmlAttribute("Music")] public string Music { get; set; }

        [XmlAttribute("Nation")] public string Nation { get; set; }

        [XmlAttribute("Printed_Long_Name")] public string PrintedLongName { get; set; }

        [XmlAttribute("Printed_Short_Name")] public string PrintedShortName { get; set; }

        /// <summary>
        /// Property names differ from attribute names in places: Rec fills Record and RegNum fills
        /// AccreditationId. Only the attribute string decides the XML, so renaming the property
        /// leaves the XML unchanged, while changing the string changes what is read and written.
        /// </summary>
        [XmlAttribute("Rec")] public string Record { get; set; }

        [XmlAttribute("RegNum")] public string AccreditationId { get; set; }

        [XmlAttribute("RTDS_Long_Name")] public string RtdsLongName { get; set; }

        [XmlAttribute("RTDS_Short_Name")] public string RtdsShortName { get; set; }

        [XmlAttribute("RtdsName1")] public string RtdsName1 { get; set; }

        [XmlAttribute("RtdsName2")] public string RtdsName2 { get; set; }

        [XmlAttribute("ScbName1")] public string ScbName1 { get; set; }

        [XmlAttribute("ScbName2")] public string ScbName2 { get; set; }

        [XmlAttribute("ScbName3")] public string ScbName3 { get; set; }

        [XmlAttribute("ScbName4")] public string ScbName4 { get; set; }

        /// <summary>
        /// Segment2_* attributes land in the SegmentFree* properties and Segment1_* attributes in
        /// SegmentShort*; each segment has its own index, I-index, rank, I-rank, points and status.
        /// </summary>
        [XmlAttribute("Segment2_IIndex")] public string SegmentFreeIIndex { get; set; }

        [XmlAttribute("Segment2_Index")] public string SegmentFreeIndex { get; set; }

        [XmlAttribute("Segment2_IRank")] public string SegmentFreeIRank { get; set; }

        [XmlAttribute("Segment2_Points")] public string SegmentFreePoints { get; set; }

        [XmlAttribute("Segment2_Rank")] public string SegmentFreeRank { get; set; }

        [XmlAttribute("Segment2_Status")] public string SegmentFreeStatus { get; set; }

        [XmlAttribute("Segment1_IIndex")] public string SegmentShortIIndex { get; set; }

        [XmlAttribute("Segment1_Index")] public string SegmentShortIndex { get; set; }

        [XmlAttribute("Segment1_IRank")] public string SegmentShortIRank { get; set; }

        [XmlAttribute("Segment1_Points")] public string SegmentShortPoints { get; set; }

        [XmlAttribute("Segment1_Rank")] public string SegmentShortRank { get; set; }

        [XmlAttribute("Segment1_Status")] public string SegmentShortStatus { get; set; }

        [XmlAttribute("Short_Name")] public string ShortName { get; set; }

        [XmlAttribute("Status")] public string Status { get; set; }

        [XmlAttribute("Status_Changed")] public string StatusChanged { get; set; }

        [XmlAttribute("TeamName")] public string TeamName { get; set; }

        [XmlAttribute("TeamNation")] public string TeamNation { get; set; }

        /// <summary>
        /// TIndex, TPoint and TRank fill Tindex, Tpoint and Trank; attribute matching is
        /// case-sensitive, so an attribute written as Tindex in the XML would not be read.
        /// </summary>
        [XmlAttribute("TIndex")] public string Tindex { get; set; }

        [XmlAttribute("Title")] public string Title { get; set; }

        [XmlAttribute("TPoint")] public string Tpoint { get; set; }

        [XmlAttribute("TRank")] public string Trank { get; set; }

        [XmlAttribute("TV_Long_Name")] public string TvLongName { get; set; }

        [XmlAttribute("TV_Short_Name")] public string TvShortName { get; set; }

        [XmlAttribute("Type")] public string Type { get; set; }

        [XmlAttribute("WsRank")] public string WsRank { get; set; }
    }
}
