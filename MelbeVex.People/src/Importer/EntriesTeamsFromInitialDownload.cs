/*
 * Builds ImportInformationCouple records from a downloaded document, one per
 * OdfBody/Competition/TeamEntry element. Each wraps a CoupleDto with the team's name and
 * accreditations, and its lady and man taken from the Composition child by the keys "1" and "2".
 * Category details are looked up from the event and the root's DocumentCode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Athletes.Couples;

namespace MelbeVex.People.Importer
{
    public interface IEntriesTeamsFromInitialDownload
    {
        IEnumerable<ImportInformationCouple> Parse(CompetitionEvent competitionEvent, XDocument document);
    }

    public class EntriesTeamsFromInitialDownload : FromInitialDownloadBase, IEntriesTeamsFromInitialDownload
    {
        public IEnumerable<ImportInformationCouple> Parse(CompetitionEvent competitionEvent, XDocument document)
        {
            var body = document.Element("OdfBody");
            // A missing DocumentCode yields null, which is still passed on to the category lookup.
            var rsc = body?.Attribute("DocumentCode")?.Value;

            return from element in document.XPathSelectElements("OdfBody/Competition/TeamEntry")
                select CreateCoupleFrom(competitionEvent, element, rsc);
        }

        private CoupleDto CreateCouple(XElement xElement)
        {
            var couple = new CoupleDto
            {
                Name = xElement.Attribute("Name")?.Value
            };
            couple.Accreditations = CreateAccreditationDto(xElement);

            // Composition may be absent; the null element is handed to GetAccreditation as is.
            var composition = xElement.Element("Composition");
            var ladyAccreditation = GetAccreditation(composition, "1");
            couple.Lady = GetPersonWithAccreditation(ladyAccreditation);

            var manAccreditation = GetAccreditation(composition, "2");
            couple.Man = GetPersonWithAccreditation(manAccreditation);

            return couple;
        }

        private ImportInformationCouple CreateCoupleFrom(CompetitionEvent competitionEvent, XElement xElement, string rsc)
        {
            var couple = new ImportInformationCouple
            {
                CoupleDto = CreateCouple(xElement)
            };

            var catsi = GetCoupleCategoryInformation(competitionEvent, rsc);
            couple.CategoryType = catsi?.CategoryType;
            couple.CategoryLevel = catsi?.CategoryLevel;
            // CodeIndex defaults to 0 when no category information is found; the other fields stay
            // null.
            couple.CodeIndex = catsi?.CodeIndex ?? 0;
            couple.CustomLevelName = catsi?.CustomLevelName;

            return couple;
        }
    }
}
