/*
 * Converts club lists between XML text and ClubDto objects. Import parses the text once and picks
 * a reader by the root element's local name. A "Clubs" root maps each Club element's CLUB_*
 * attributes, an "ISUCalcFS" root maps each Club_List/Person element's PCT_* attributes, and any
 * other root yields an empty sequence. Export writes only the "Clubs" form, so what it produces
 * reads back through the first branch of Import.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using MelbeVex.Infrastructure.Common;
using ServiceContracts.Settings;

namespace MelbeVex.Settings.Importer
{
    public class ClubsImExporter : IClubImExporter
    {
        public IEnumerable<ClubDto> Import(string xml)
        {
            XDocument fileContent = XDocument.Parse(xml);
            if (fileContent.Root != null && fileContent.Root.Name.LocalName.Equals("Clubs"))
            {
                // The path is evaluated from the document node, so it begins with the root name.
                // Select is lazy, so elements are turned into DTOs only when the caller enumerates
                // the result.
                return fileContent.XPathSelectElements("Clubs/Club").Select(CreateClubFrom);
            }

            if (fileContent.Root != null && fileContent.Root.Name.LocalName.Equals("ISUCalcFS"))
            {
                return fileContent.XPathSelectElements("ISUCalcFS/Club_List/Person").Select(CreateIsuClubFrom);
            }

            return Enumerable.Empty<ClubDto>();
        }

        /// <summary>
        /// A missing attribute leaves the matching property null instead of failing.
        /// </summary>
        private static ClubDto CreateClubFrom(XElement xElement)
        {
            ClubDto dto = new ClubDto
            {
                Name = xElement.Attribute("CLUB_NAME")?.Value,
                Name2 = xElement.Attribute("CLUB_NAME2")?.Value,
                ShortName = xElement.Attribute("CLUB_SHORT_NAME")?.Value,
            };
            return dto;
        }

        private static ClubDto CreateIsuClubFrom(XElement xElement)
        {
            ClubDto dto = new ClubDto
            {
                Name = xElement.Attribute("PCT_CNAME")?.Value,
                Name2 = xElement.Attribute("PCT_CNAME2")?.Value,
                ShortName = xElement.Attribute("PCT_SNAME")?.Value,
            };
            return dto;
        }

        public string Export(IEnumerable<ClubDto> clubs)
        {
            XDocument doc = new XDocument(new XElement("Clubs"));
            foreach (ClubDto club in clubs)
            {
                // Null properties are written as empty strings, so a null name exported and
                // imported again comes back as "".
                doc.Element("Clubs")?.Add(new XElement("Club",
                    new XAttribute("CLUB_NAME", club.Name ?? string.Empty),
                    new XAttribute("CLUB_NAME2", club.Name2 ?? string.Empty),
                    new XAttribute("CLUB_SHORT_NAME", club.ShortName ?? string.Empty)));
            }
            return doc.ToString();
        }
    }
}
