/*
 * Maps a performance ranking: a container with gender, type and rank attributes holding any number
 * of Prf entries, each stored as text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    public class OsisPrfRanking
    {
        /// <summary>
        /// XmlElement on a list means Prf items sit directly under the ranking element, with no
        /// wrapper.
        /// </summary>
        [XmlElement("Prf")] public List<OsisPrf> Prf;

        [XmlAttribute("Gender")] public string Gender;

        [XmlAttribute("Type")] public string Type;

        [XmlAttribute("Rank")] public string Rank;
    }

    public class OsisPrf
    {
        [XmlAttribute("Rank")] public string Rank;

        [XmlAttribute("Index")] public string Index;

        [XmlAttribute("Points")] public string Points;

        [XmlAttribute("Name")] public string Name;

        [XmlAttribute("Nation")] public string Nation;

        [XmlAttribute("Event")] public string Event;

        [XmlAttribute("Date")] public string Date;
    }
}
