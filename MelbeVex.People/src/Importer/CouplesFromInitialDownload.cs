/*
 * Turns the Team elements of an initial-download document into ImportInformationCouple objects for
 * pairs and ice dance. Parse keeps only couple teams. CreateCoupleFrom builds the couple's name,
 * accreditations and partners from the team and its Composition. When a RegisteredEvent is
 * present, it also adds the category, substitute flag, statistics, planned elements, music,
 * rhythms, coaches and entry order, read through ExtendedInformationImporter and the injected
 * statistic importer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;
using ServiceContracts.Athletes.Couples;

namespace MelbeVex.People.Importer
{
    public class CouplesFromInitialDownload : FromInitialDownloadBase, ICouplesFromInitialDownload
    {
        private readonly IStatisticImporter _statisticImporter;

        public CouplesFromInitialDownload(IStatisticImporter statisticImporter)
        {
            _statisticImporter = statisticImporter;
        }

        /// <summary>
        /// The sequence is lazy, so every enumeration re-reads the document and rebuilds the
        /// couples; CoupleImporter materialises it once with ToList.
        /// </summary>
        public IEnumerable<ImportInformationCouple> Parse(CompetitionEvent competitionEvent, XDocument document)
        {
            return document.XPathSelectElements("OdfBody/Competition/Team")
                .Where(CheckForCouple)
                .Select(element => CreateCoupleFrom(competitionEvent, element));
        }

        /// <summary>
        /// The Event attribute is upper-cased before testing, but the fallback team Code is tested
        /// as written, so only upper-case ICEDANCE or PAIRS matches there. A team with neither
        /// attribute yields an empty code and is dropped.
        /// </summary>
        private static bool CheckForCouple(XElement teamElement)
        {
            XAttribute eventCodeAttribute = teamElement.XPathSelectElement("Discipline/RegisteredEvent")?.Attribute("Event");
            if (eventCodeAttribute == null)
            {
                string code = teamElement.Attribute("Code")?.Value ?? string.Empty;
                return code.Contains("ICEDANCE") || code.Contains("PAIRS");
            }

            string eventCode = eventCodeAttribute.Value.ToUpper();
            return eventCode.Contains("ICEDANCE") || eventCode.Contains("PAIRS");
        }

        /// <summary>
        /// Partners come from the team's Composition: what GetAccreditation returns for "1" becomes
        /// the lady, and for "2" the man.
        /// </summary>
        private CoupleDto CreateCouple(XElement xElement)
        {
            CoupleDto coupleDto = new CoupleDto
            {
                Name = xElement.Attribute("Name")?.Value
            };
            coupleDto.Accreditations = CreateAccreditationDto(xElement);
            XElement composition = xElement.Element("Composition");
            XElement accreditationOfLady = GetAccreditation(composition, "1");
            coupleDto.Lady = GetPersonWithAccreditation(accreditationOfLady);
            XElement accreditationOfMan = GetAccreditation(composition, "2");
            coupleDto.Man = GetPersonWithAccreditation(accreditationOfMan);

            return coupleDto;
        }

        private ImportInformationCouple CreateCoupleFrom(CompetitionEvent competitionEvent, XElement xElement)
        {
            XElement discipline = xElement.Element("Discipline");

            // The federation id stays empty when there is no Discipline, but becomes null when
            // Discipline has no IFId attribute.
            string federationId = string.Empty;
            if (discipline != null)
            {
                federationId = discipline.Attribute("IFId")?.Value;
            }

            ImportInformationCouple couple = new ImportInformationCouple
            {
                CoupleDto = CreateCouple(xElement)
            };
            couple.CoupleDto.FederationId = federationId;

            XElement registeredEvent = discipline?.Element("RegisteredEvent");
            // Without a RegisteredEvent the couple keeps a null CategoryType, which makes every
            // Add step in CoupleImporter skip it.
            if (registeredEvent == null)
            {
                return couple;
            }

            string eventCode = registeredEvent.Attribute("Event")?.Value ?? string.Empty;
            ImportInformationBase informationBase = GetCoupleCategoryInformation(competitionEvent, eventCode);
            Category.Types? categoryType = informationBase?.CategoryType;
            couple.CategoryType = categoryType;
            couple.CategoryLevel = informationBase?.CategoryLevel;
            // CodeIndex falls back to 0 when the event code maps to no category information.
            couple.CodeIndex = informationBase?.CodeIndex ?? 0;
            couple.CustomLevelName = informationBase?.CustomLevelName;
            couple.IsSubstitute = GetSubstituteFlag(registeredEvent);

            couple.Statistic = _statisticImporter.GetStatistic(registeredEvent);

            // The element group for the short and the free programme is chosen from the category
            // type and handed to the element readers as a DTO.
            ElementGroup elementGroup = AutoMapperExtensions.GetElementGroupShort(categoryType);
            couple.PlannedElementsShort = ExtendedInformationImporter.GetPlannedElementsShort(registeredEvent, Mapper.Map<ServiceContracts.Settings.ElementGroupDto>(elementGroup));

            elementGroup = AutoMapperExtensions.GetElementGroupFree(categoryType);
            couple.PlannedElementsFree = ExtendedInformationImporter.GetPlannedElementsFree(registeredEvent, Mapper.Map<ServiceContracts.Settings.ElementGroupDto>(elementGroup));

            couple.MusicShort = ExtendedInformationImporter.GetMusicShort(registeredEvent);
            // Rhythms are attached only when music was found, since they are stored on the music
            // object.
            if (couple.MusicShort != null)
            {
                couple.MusicShort.Rhythms = ExtendedInformationImporter.GetRhythmsShort(registeredEvent);
            }

            couple.MusicFree = ExtendedInformationImporter.GetMusicFree(registeredEvent);
            if (couple.MusicFree != null)
            {
                couple.MusicFree.Rhythms = ExtendedInformationImporter.GetRhythmsFree(registeredEvent);
            }

            couple.Coaches = ExtendedInformationImporter.GetCoaches(registeredEvent);
            couple.EntryOrder = ExtendedInformationImporter.GetEntryOrder(registeredEvent);
            return couple;
        }

        /// <summary>
        /// Only an exact upper-case "Y" marks a substitute; any other value or a missing attribute
        /// gives false.
        /// </summary>
        private static bool GetSubstituteFlag(XElement registeredEvent)
        {
            if (registeredEvent == null)
            {
                return false;
            }

            string substituteAttribute = registeredEvent.Attribute("Substitute")?.Value;
            return substituteAttribute == "Y";
        }
    }
}
