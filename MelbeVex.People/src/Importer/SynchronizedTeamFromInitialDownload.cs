/*
 * Turns the Team elements of an XML competition document into ImportInformationSynchronizedTeam
 * records, keeping only teams whose registered event name marks them as synchronized. Parse
 * filters the OdfBody/Competition/Team elements with CheckForSynchronizedTeam and passes each one
 * that remains to CreateSynchronizedTeamFrom. That method builds the team DTO from the Team
 * attributes and derives category type, level, code index and custom level name from the Event
 * attribute through ResultSystemCodeConverter. When a RegisteredEvent element exists, it also
 * fills in statistics through the injected statistic importer, and planned elements, music,
 * rhythms, coaches, club and entry order through ExtendedInformationImporter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;
using DomainModelCompetitionSetting = MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting;
using ServiceContractsElementGroup = ServiceContracts.Settings.ElementGroupDto;
using MelbeVex.Infrastructure.DtoConverter;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Athletes.SynchronizedTeams;

namespace MelbeVex.People.Importer
{
	public class SynchronizedTeamFromInitialDownload : FromInitialDownloadBase, ISynchronizedTeamFromInitialDownload
	{
		private readonly IStatisticImporter _statisticImporter;

		public SynchronizedTeamFromInitialDownload(IStatisticImporter statisticImporter)
		{
			_statisticImporter = statisticImporter;
		}

		public IEnumerable<ImportInformationSynchronizedTeam> Parse(CompetitionEvent competitionEvent, XDocument document)
		{
			// The query is deferred, so the document is walked again each time the result is
			// enumerated; the importer materializes it once with ToList.
			return from element in document.XPathSelectElements("OdfBody/Competition/Team") where CheckForSynchronizedTeam(element) select CreateSynchronizedTeamFrom(competitionEvent, element);
		}

		private static bool CheckForSynchronizedTeam(XElement teamElement)
		{
			// A team with no Discipline/RegisteredEvent element or no Event attribute is skipped.
			var attribute = teamElement.XPathSelectElement("Discipline/RegisteredEvent")?.Attribute("Event");
			if (attribute == null)
			{
				return false;
			}
			// Upper-casing makes the match case-insensitive, so Event values containing
			// "Synchronized" or "SYNCHRONIZED" both pass.
			return attribute.Value.ToUpper().Contains("SYNCHRON");
		}

		/// <summary>
		/// The list always holds exactly one accreditation, whose id is null when the Team element
		/// has no Code attribute.
		/// </summary>
		private static List<AccreditationDto> CreateAccreditation(string accreditationId)
		{
			return new List<AccreditationDto>
			{
				new AccreditationDto { AccreditationId = accreditationId }
			};
		}

		private static SynchronizedTeamDto CreateSynchronizedTeam(XElement xElement)
		{
			return new SynchronizedTeamDto
			{
				Name = xElement.Attribute("Name")?.Value,
				Accreditations = CreateAccreditation(xElement.Attribute("Code")?.Value),
				NocCode = xElement.Attribute("Organisation")?.Value
			};
		}

		private ImportInformationSynchronizedTeam CreateSynchronizedTeamFrom(CompetitionEvent competitionEvent, XElement xElement)
		{
			var discipline = xElement.Element("Discipline");
			// federationId stays empty when there is no Discipline element, but becomes null when
			// Discipline exists without an IFId attribute.
			var federationId = String.Empty;
			if (discipline != null)
			{
				federationId = discipline.Attribute("IFId")?.Value;
			}
			var registeredEvent = discipline?.Element("RegisteredEvent");
			var elementXml = xElement.XPathSelectElement("Discipline/RegisteredEvent");
			var resultSystemCode = elementXml?.Attribute("Event")?.Value;
			// A missing Event falls back to an empty string, so the converters and
			// GetCustomLevelName always receive a non-null code.
			var safeResultSystemCode = String.Empty;
			if (resultSystemCode != null)
			{
				safeResultSystemCode = resultSystemCode;
			}

			var importSynchronizedTeam = new ImportInformationSynchronizedTeam
			{
				SynchronizedTeamDto = CreateSynchronizedTeam(xElement),
				CategoryType = GetCategoryType(safeResultSystemCode),
				CategoryLevel = ResultSystemCodeConverter.ConvertToCategoryLevel(safeResultSystemCode),
				CodeIndex = ResultSystemCodeConverter.GetCategoryCodeIndex(safeResultSystemCode),
				CustomLevelName = GetCustomLevelName(competitionEvent, safeResultSystemCode),
				IsSubstitute = GetSubstituteFlag(elementXml)
			};
			importSynchronizedTeam.SynchronizedTeamDto.FederationId = federationId;
			// Without a RegisteredEvent element, statistic, planned elements, music, coaches, club
			// and entry order stay unset.
			if (registeredEvent == null)
			{
				return importSynchronizedTeam;
			}

			var registeredEventUpper = discipline.Element("RegisteredEvent");
			importSynchronizedTeam.Statistic = _statisticImporter.GetStatistic(registeredEvent);
			// The element group for each program is chosen from the category type and mapped to
			// the service-contract type that the planned-element readers take.
			var elementGroupShort = AutoMapperExtensions.GetElementGroupShort(importSynchronizedTeam.CategoryType);
			importSynchronizedTeam.PlannedElementsShort = ExtendedInformationImporter.GetPlannedElementsShort(registeredEventUpper, Mapper.Map<ServiceContractsElementGroup>(elementGroupShort));
			var elementGroupFree = AutoMapperExtensions.GetElementGroupFree(importSynchronizedTeam.CategoryType);
			importSynchronizedTeam.PlannedElementsFree = ExtendedInformationImporter.GetPlannedElementsFree(
				registeredEventUpper,
				Mapper.Map<ServiceContractsElementGroup>(elementGroupFree));
			importSynchronizedTeam.MusicShort = ExtendedInformationImporter.GetMusicShort(registeredEventUpper);
			// The null-conditional assignment skips reading rhythms when no short-program music
			// was found; the same holds for the free music below.
			importSynchronizedTeam.MusicShort?.Rhythms = ExtendedInformationImporter.GetRhythmsShort(registeredEvent);
			importSynchronizedTeam.MusicFree = ExtendedInformationImporter.GetMusicFree(registeredEventUpper);
			importSynchronizedTeam.MusicFree?.Rhythms = ExtendedInformationImporter.GetRhythmsFree(registeredEvent);
			importSynchronizedTeam.Coaches = ExtendedInformationImporter.GetCoaches(registeredEventUpper);
			var club = ExtendedInformationImporter.GetClub(registeredEvent);
			importSynchronizedTeam.Club = club;
			// The club is kept twice: as the full record for the importer and as its short name on
			// the team DTO.
			importSynchronizedTeam.SynchronizedTeamDto.Club = club?.ShortName;
			importSynchronizedTeam.EntryOrder = ExtendedInformationImporter.GetEntryOrder(registeredEventUpper);

			return importSynchronizedTeam;
		}
		
		/// <summary>
		/// Returns SynchronizedSkating only when the converter yields that type; every other result
		/// becomes null, which makes each category-dependent step in the importer skip the team.
		/// </summary>
		private Types? GetCategoryType(string rsc)
		{
			var categoryType = ResultSystemCodeConverter.ConvertToCategoryType(rsc);

			if (categoryType == Types.SynchronizedSkating)
				return categoryType;

			return null;
		}

		/// <summary>
		/// Only the exact value "Y" counts as a substitute; a missing element or attribute, "y" or
		/// any other value yields false.
		/// </summary>
		private static bool GetSubstituteFlag(XElement registeredEvent)
		{
			if (registeredEvent == null)
			{
				return false;
			}
			var attribute = registeredEvent.Attribute("Substitute");
			if (attribute == null)
			{
				return false;
			}
			if (attribute.Value == "Y")
			{
				return true;
			}
			return false;
		}
	}
}
