using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    /// <summary>
    /// Overview message of the whole event; its Event element carries the categories with their
    /// segments and the teams.
    /// </summary>
    public class OsisEventOverview
    {
        [XmlElement("Event")] public OsisEvent Event { get; set; }
    }
}
