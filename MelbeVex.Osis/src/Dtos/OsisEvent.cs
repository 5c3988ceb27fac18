using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    /// <summary>
    /// The event with its categories and, for a team event, its teams.
    /// </summary>
    public class OsisEvent
    {
        [XmlArray("Category_List", IsNullable = false)]
        [XmlArrayItem("Category", IsNullable = false)]
        public List<OsisCategory> Categories { get; set; }

        [XmlArray("Team_List", IsNullable = false)]
        [XmlArrayItem("Team", IsNullable = false)]
        public List<OsisTeam> TeamList { get; set; }

        [XmlAttribute("ID")] public string Id { get; set; }

        [XmlAttribute("Name")] public string Name { get; set; }
    }
}
