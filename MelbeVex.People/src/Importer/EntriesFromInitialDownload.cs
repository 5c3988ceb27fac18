/*
 * Builds ImportInformationPerson records from a downloaded document, one per
 * OdfBody/Competition/Entry element, each carrying that entry's accreditations plus category
 * details looked up from the event and the root's DocumentCode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.People.Importer
{
    public interface IEntriesFromInitialDownload
    {
        IEnumerable<ImportInformationPerson> Parse(CompetitionEvent competitionEvent, XDocument document);
    }

    public class EntriesFromInitialDownload : FromInitialDownloadBase, IEntriesFromInitialDownload
    {
        public IEnumerable<ImportInformationPerson> Parse(CompetitionEvent competitionEvent, XDocument document)
        {
            var body = document.Element("OdfBody");
            // Null if the root isn't OdfBody or lacks DocumentCode; the null is still passed to
            // the category lookup instead of stopping the parse.
            var rsc = body?.Attribute("DocumentCode")?.Value;

            // Deferred query: the XPath search and object creation rerun on each enumeration, and
            // no matching elements gives an empty sequence.
            return from element in document.XPathSelectElements("OdfBody/Competition/Entry")
                   select CreatePersonFrom(competitionEvent, element, rsc);
        }

        private ImportInformationPerson CreatePersonFrom(CompetitionEvent competitionEvent, 
            XElement xElement, string rsc)
        {
            var person = new ImportInformationPerson
            {
                Accreditations = CreateAccreditation(xElement)
            };
            var catsi = GetSingleCategoryInformation(competitionEvent, rsc);
            person.CategoryType = catsi?.CategoryType;
            person.CategoryLevel = catsi?.CategoryLevel;
            // With no category information, CodeIndex becomes 0 while the other category fields
            // stay null.
            person.CodeIndex = catsi?.CodeIndex ?? 0;
            person.CustomLevelName = catsi?.CustomLevelName;

            return person;
        }
    }
}
