/*
 * Holds one member read from a TeamMember element, with identity and status attributes as plain
 * strings. Its Tem_Final and Tem_Quali flags are parsed through AsText properties, where only the
 * exact text "1" means true.
 */
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos;

#nullable enable

public class OsisTeamMember
{
    [XmlAttribute("RegNum")]
    public string? AccreditationId;

    [XmlAttribute("Cat_Type")]
    public string? CategoryType;

    [XmlAttribute("Full_Name")]
    public string? FullName;

    [XmlAttribute("ID")]
    public string? Id;

    [XmlAttribute("Status")]
    public string? Status;

    [XmlIgnore]
    public bool IsInFinal { get; set; }

    [XmlAttribute("Tem_Final")]
    public string IsInFinalAsText
    {
        get => IsInFinal.ToString();
        // A null or empty value stops before Equals, so a missing flag reads as false.
        set => IsInFinal = !string.IsNullOrEmpty(value) && value.Equals("1");
    }

    [XmlIgnore]
    public bool IsInQualification { get; set; }

    [XmlAttribute("Tem_Quali")]
    public string IsInQualificationAsText
    {
        get => IsInQualification.ToString();
        set => IsInQualification = !string.IsNullOrEmpty(value) && value.Equals("1");
    }
}
