/*
 * Turns a sequence of elements into an XML document with an ISUCalcFS root and one Element node
 * per input under Element_List. It numbers the nodes and fills their name, sort, group and value
 * attributes through the four injected helpers, which must all be set beforehand.
 */
using System.Xml.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Settings.Helpers;

namespace MelbeVex.Settings.Exporter;

public class ElementToIsuCalcFs : IElementToIsuCalcFs
{
    public ILongNameCreator LongNameCreator { get; set; }
    public INameFinder NameFinder { get; set; }
    public ITypeFinder TypeFinder { get; set; }
    public IXmlImporter XmlImporter { get; set; }

    public XDocument CreateList(System.Collections.Generic.IEnumerable<Element> input, Season season)
    {
        var xDocument = new XDocument();
        // The version is the season's enum name with "Season" removed plus ".0"; a value named
        // Season2324 would give "2324.0".
        var root = new XElement("ISUCalcFS",
           new XAttribute("elm_version", season.ToString().Replace("Season", string.Empty) + ".0"));

        xDocument.Add(root);

        var elementList = new XElement("Element_List");

        // IDs follow input order starting at 1, so the third element gets ELM_ID 3; an empty input
        // yields an empty Element_List.
        var elementCount = 1;

        foreach (var element in input)
        {
            // ELM_CALCGR and ELM_TYPE are always a single space, not derived from the element.
            var element1 = new XElement("Element",
                new XAttribute("ELM_ID", elementCount),
                new XAttribute("ELM_NAME", LongNameCreator.CreateLongName(element.Abbreviation, element.Group)),
                new XAttribute("ELM_SNAME", element.Abbreviation),
                new XAttribute("ELM_SNAMWL", NameFinder.GetNameWithoutLevel(element.Abbreviation)),
                new XAttribute("ELM_SORT", element.SortCode),
                // ReSharper disable once StringLiteralTypo
                new XAttribute("ELM_GROUP", XmlImporter.GetLegacyGroup(element.Group)),
                new XAttribute("ELM_CALCGR", " "),
                new XAttribute("ELM_VAL4", element.BaseValue),
                new XAttribute("ELM_CALCBV", element.BaseValueCalc),
                new XAttribute("ELM_TYPE", " "));

            elementList.Add(element1);
            elementCount++;
        }

        root.Add(elementList);

        return xDocument;
    }
}
