/*
 * Holds a team category's cat_id, ID, nwtec and tec_id attributes as strings, with no conversion.
 */
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos;

#nullable enable

public class OsisTeamCategory
{
    [XmlAttribute("cat_id")]
    public string? CatId { get; set; }

    [XmlAttribute("ID")]
    public string? Id { get; set; }

    [XmlAttribute("nwtec")]
    public string? Nwtec { get; set; }

    [XmlAttribute("tec_id")]
    public string? TecId { get; set; }
}
