/*
 * Maps the top-level message, which may carry an Event_Overview, Segment_Start or Segment_Running
 * child, each bound to its own property and left null when absent, plus header attributes.
 */
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    public class OsisRoot
    {
        [XmlElement("Event_Overview")] public OsisEventOverview EventOverview { get; set; }

        [XmlElement("Segment_Start")] public OsisSegmentStart SegmentStart { get; set; }

        [XmlElement("Segment_Running")] public OsisSegmentRunning SegmentRunning { get; set; }

        [XmlAttribute("Part")] public string Part { get; set; }

        /// <summary>
        /// The attribute name is lowercase version, and matching is case-sensitive.
        /// </summary>
        [XmlAttribute("version")] public string Version { get; set; }

        [XmlAttribute("Counter")] public string Counter { get; set; }

        [XmlAttribute("IsuCalcFs")] public string IsuCalcFs { get; set; }

        [XmlAttribute("Database")] public string Database { get; set; }
    }
}
