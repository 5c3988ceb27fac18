/*
 * Reads couples from the Entry elements of a document whose DocumentCode names pairs or ice dance.
 * Each couple gets a name, accreditations, partners and category data, but no federation id,
 * music, elements or coaches. The category is derived from the document code, so every entry in
 * one document gets the same category.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Athletes.Couples;

namespace MelbeVex.People.Importer
{
    public class EntriesCouplesFromInitialDownload : FromInitialDownloadBase, IEntriesCouplesFromInitialDownload
    {
        public IEnumerable<ImportInformationCouple> Parse(CompetitionEvent competitionEvent, XDocument document)
        {
            XElement root = document.Element("OdfBody");
            string rsc = root?.Attribute("DocumentCode")?.Value;
            // Both tests are case-sensitive. A missing root or DocumentCode gives null, which
            // compares unequal to true, so such a document yields an empty sequence.
            if (rsc?.Contains("PAIRS") != true && rsc?.Contains("ICEDANCE") != true)
            {
                return Enumerable.Empty<ImportInformationCouple>();
            }

            return document.XPathSelectElements("OdfBody/Competition/Entry")
                .Select(element => CreateCoupleFrom(competitionEvent, element, rsc));
        }

        /// <summary>
        /// Unlike the team parser, the name comes from the TeamName attribute of the Description
        /// element.
        /// </summary>
        private CoupleDto CreateCouple(XElement xElement)
        {
            XElement description = xElement.Element("Description");
            CoupleDto coupleDto = new CoupleDto
            {
                Name = description?.Attribute("TeamName")?.Value
            };
            coupleDto.Accreditations = CreateAccreditationDto(xElement);
            XElement composition = xElement.Element("Composition");
            XElement accreditationOfLady = GetAccreditation(composition, "1");
            coupleDto.Lady = GetPersonWithAccreditation(accreditationOfLady);
            XElement accreditationOfMan = GetAccreditation(composition, "2");
            coupleDto.Man = GetPersonWithAccreditation(accreditationOfMan);

            return coupleDto;
        }

        private ImportInformationCouple CreateCoupleFrom(CompetitionEvent competitionEvent, XElement xElement, string rsc)
        {
            ImportInformationCouple couple = new ImportInformationCouple
            {
                CoupleDto = CreateCouple(xElement)
            };

            ImportInformationBase informationBase = GetCoupleCategoryInformation(competitionEvent, rsc);
            couple.CategoryType = informationBase?.CategoryType;
            couple.CategoryLevel = informationBase?.CategoryLevel;
            couple.CodeIndex = informationBase?.CodeIndex ?? 0;
            couple.CustomLevelName = informationBase?.CustomLevelName;

            return couple;
        }
    }
}
