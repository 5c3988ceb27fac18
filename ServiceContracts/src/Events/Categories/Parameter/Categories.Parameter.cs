/*
 * XML shape of a category parameter. It is written as a Category element with CodeIndex as an
 * attribute, followed by Name and SortOrder.
 */
using System.Xml.Serialization;

namespace ServiceContracts.Events.Categories.Parameter;

[XmlType("Category")]
[Serializable]
public class CategoryParameterDto
{
    [XmlAttribute]
    public string CodeIndex { get; set; } = null!;

    /// <summary>
    /// The Order values fix element order, so Name must come before SortOrder when reading or
    /// writing XML.
    /// </summary>
    [XmlElement(Order = 1)] public string Name { get; set; } = null!;
	
    [XmlElement(Order = 2)] public int SortOrder { get; set; }
}
