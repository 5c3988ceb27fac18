/*
 * Maps a segment-start notice: an optional nested Event, plus category, segment and index
 * attributes and the starting, next and last-finished participant values, all kept as raw strings.
 */
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    public class OsisSegmentStart
    {
        [XmlElement("Event")] public OsisEvent Event { get; set; }

        [XmlAttribute("Category_ID")] public string CategoryId { get; set; }

        [XmlAttribute("Segment_ID")] public string SegmentId { get; set; }

        [XmlAttribute("Segment_Index")] public string SegmentIndex { get; set; }

        [XmlAttribute("Starting_Participant")] public string StartingParticipant { get; set; }

        [XmlAttribute("Next_Participant")] public string NextParticipant { get; set; }

        [XmlAttribute("LastFinished_Participant")]
        public string LastFinishedParticipant { get; set; }
    }
}
