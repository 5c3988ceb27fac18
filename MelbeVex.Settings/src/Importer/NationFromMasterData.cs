/*
 * Reads nations from ISUCalcFS master-data XML, turning each Nation element under Nation_List into
 * a NationDto built from its NAT_ISU, NAT_NAME and NAT_SORT attributes. A document with another
 * root matches nothing and gives an empty sequence. Mapping is deferred until enumeration, and a
 * missing attribute gives null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using MelbeVex.Infrastructure.Common;
using ServiceContracts.Settings;

namespace MelbeVex.Settings.Importer
{
    public class NationFromMasterData : INationImporter
    {
        public IEnumerable<NationDto> Import(string xml)
        {
            XDocument fileContent = XDocument.Parse(xml);
            return fileContent.XPathSelectElements("ISUCalcFS/Nation_List/Nation")
                .Select(CreateNationFrom);
        }

        private static NationDto CreateNationFrom(XElement xElement)
        {
            NationDto dto = new NationDto
            {
                NocCode = xElement.Attribute("NAT_ISU")?.Value,
                LongName = xElement.Attribute("NAT_NAME")?.Value,
                SortCode = xElement.Attribute("NAT_SORT")?.Value
            };
            return dto;
        }
    }
}
