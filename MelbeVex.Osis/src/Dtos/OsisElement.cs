using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    /// <summary>
    /// The executed elements; Confirmed is "1" once the technical panel confirmed the list.
    /// </summary>
    public class OsisElementList
    {
        [XmlElement("Element")]
        public List<OsisElement> Elements { get; set; } = new List<OsisElement>();

        [XmlAttribute("Confirmed")] public string Confirmed;
    }

    /// <summary>
    /// One element with its 1-based index, name, info, half, time, review state and scores.
    /// </summary>
    public class OsisElement
    {
        [XmlAttribute("Index")] public string Index;

        [XmlAttribute("Elm_Name")] public string ElmName;

        [XmlAttribute("Elm_Info")] public string ElmInfo;

        [XmlAttribute("Elm_Half")] public string ElmHalf;

        [XmlAttribute("Elm_Time")] public string ElmTime;

        [XmlAttribute("Elm_Review")] public string ElmReview;

        [XmlAttribute("Elm_XBV")] public string ElmXbv;

        [XmlAttribute("Elm_XBVWB")] public string ElmXbvwb;

        [XmlAttribute("Elm_XGOE")] public string ElmXgoe;

        [XmlAttribute("Points")] public string Points;

        /// <summary>
        /// One judge's grade of execution, in the judge data of a running segment.
        /// </summary>
        [XmlAttribute("Goe")] public string Goe;
    }
}
