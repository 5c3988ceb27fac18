/*
 * Reads Warmup_Group elements, each keeping Index and Number as text, collected by the list type
 * directly without a wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos;

#nullable enable

public class OsisWarmupGroup
{
    [XmlAttribute("Index")]
    public string? Index;

    [XmlAttribute("Number")]
    public string? Number;
}

public class OsisWarmupGroupList
{
    [XmlElement("Warmup_Group")]
    public List<OsisWarmupGroup>? WarmupGroup;
}
