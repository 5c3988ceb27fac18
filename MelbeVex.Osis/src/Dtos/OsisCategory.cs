using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    /// <summary>
    /// A category of the event; ExtDt holds the category code and TecId is "0" outside the team
    /// competition.
    /// </summary>
    public class OsisCategory
    {
        [XmlArray("Segment_List", IsNullable = false)]
        [XmlArrayItem("Segment", IsNullable = false)]
        public List<OsisSegment> SegmentList { get; set; }

        [XmlArray("Participant_List", IsNullable = false)]
        [XmlArrayItem("Participant", IsNullable = false)]
        public List<OsisParticipant> ParticipantList { get; set; }

        [XmlAttribute("ExtDt")] public string ExtDt { get; set; }

        [XmlAttribute("ID")] public string Id { get; set; }

        [XmlAttribute("Name")] public string Name { get; set; }

        [XmlAttribute("Tec_ID")] public string TecId { get; set; }
    }
}
