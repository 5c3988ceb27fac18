/*
 * Carries a team's RegNum attribute as the AccreditationId string.
 */
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos;

#nullable enable

public class OsisTeamExtended
{
    [XmlAttribute("RegNum")]
    public string? AccreditationId;
}
