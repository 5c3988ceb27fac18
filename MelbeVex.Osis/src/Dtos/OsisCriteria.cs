using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    /// <summary>
    /// One program component (criteria) with its 1-based index and its points.
    /// </summary>
    public class OsisCriteria
    {
        [XmlAttribute("Index")] public string Index;

        [XmlAttribute("Points")] public string Points;

        /// <summary>
        /// One judge's mark for the component, in the judge data of a running segment.
        /// </summary>
        [XmlAttribute("Goe")] public string Goe;
    }
}
