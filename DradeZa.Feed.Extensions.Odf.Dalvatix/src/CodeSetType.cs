using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model;

/// <summary>
/// One code of a DT_CODES document: the code, its order and one description per language.
/// </summary>
[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="codeSetType")]
public class CodeSetType
{
    [XmlElement("Language")]
    public Collection<CodeSetLanguageType> Language { get; set; }

    [XmlAttribute()]
    public string Code { get; set; }

    [XmlAttribute()]
    public string Order { get; set; }

    [XmlAttribute()]
    public string Competition { get; set; }

    [XmlAttribute()]
    public string CompetitionFormatType { get; set; }

    [XmlAttribute()]
    public string Continent { get; set; }

    [XmlAttribute()]
    public string Country { get; set; }

    [XmlAttribute()]
    public string Discipline { get; set; }

    [XmlAttribute()]
    public string Function { get; set; }

    [XmlAttribute()]
    public string Gender { get; set; }

    [XmlAttribute()]
    public string Group { get; set; }

    [XmlAttribute()]
    public string Medal { get; set; }

    [XmlAttribute()]
    public string Note { get; set; }

    [XmlAttribute()]
    public string ProgressionType { get; set; }

    [XmlAttribute()]
    public string Region { get; set; }

    [XmlAttribute()]
    public string Schedule { get; set; }

    [XmlAttribute()]
    public string Sport { get; set; }

    [XmlAttribute()]
    public string Type { get; set; }

    [XmlAttribute()]
    public string VenueCode { get; set; }
}

/// <summary>
/// The descriptions of a code in one language.
/// </summary>
[GeneratedCode("DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator", "1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
[Serializable()]
[XmlType(TypeName="codeSetLanguageType")]
public class CodeSetLanguageType
{
    [XmlAttribute()]
    public string Language { get; set; }

    [XmlAttribute()]
    public string Description { get; set; }

    [XmlAttribute()]
    public string ShortDescription { get; set; }

    [XmlAttribute()]
    public string LongDescription { get; set; }
}
