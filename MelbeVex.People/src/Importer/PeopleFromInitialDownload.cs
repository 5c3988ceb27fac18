/*
 * Turns the Participant elements of an ODF-style XML download into ImportInformationPerson records
 * for one competition event. Parse returns a deferred query, so CreatePersonFrom runs only as the
 * result is enumerated. Each participant gets its personal attributes, then category, substitute
 * flag, university and statistics from its Discipline child. Planned elements, music, coaches,
 * entry order and club come from ExtendedInformationImporter using the first RegisteredEvent.
 * Participants without Discipline return early with only personal data, accreditations and a false
 * substitute flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;
using MelbeVex.Infrastructure.DtoConverter;
using ServiceContracts.Settings;

namespace MelbeVex.People.Importer
{
	public class PeopleFromInitialDownload : FromInitialDownloadBase, IPeopleFromInitialDownload
	{
		private readonly IStatisticImporter _statisticImporter;

		public PeopleFromInitialDownload(IStatisticImporter statisticImporter)
		{
			_statisticImporter = statisticImporter;
		}

		public IEnumerable<ImportInformationPerson> Parse(CompetitionEvent competitionEvent, XDocument document)
		{
			// The path is relative to the document node, so participants are found only under a
			// root OdfBody element; each enumeration of the query builds new records.
			return from element in document.XPathSelectElements("OdfBody/Competition/Participant") select CreatePersonFrom(competitionEvent, element);
		}

		private ImportInformationPerson CreatePersonFrom(CompetitionEvent competitionEvent, XElement xElement)
		{
			ImportInformationPerson importInformationPerson = new ImportInformationPerson();
			string noc = xElement.Attribute("Organisation")?.Value;
			// Missing attributes leave the matching properties null; Nation is created only for a
			// non-empty Organisation code, and OlympicSolidarity is true only for "Y" in any case.
			var person = new Person
			{
				FirstName = xElement.Attribute("GivenName")?.Value,
				LastName = xElement.Attribute("FamilyName")?.Value,
				FirstName2 = xElement.Attribute("LocalGivenName")?.Value,
				LastName2 = xElement.Attribute("LocalFamilyName")?.Value,
				PassportFamilyName = xElement.Attribute("PassportFamilyName")?.Value,
				PassportGivenName = xElement.Attribute("PassportGivenName")?.Value,
				Nation = string.IsNullOrEmpty(noc) ? null : new Nation { NocCode = noc },
				Nationality = xElement.Attribute("Nationality")?.Value,
				CountryOfBirth = xElement.Attribute("CountryofBirth")?.Value,
				CountryOfResidence = xElement.Attribute("CountryofResidence")?.Value,
				PlaceOfBirth = xElement.Attribute("PlaceofBirth")?.Value,
				CityState = xElement.Attribute("PlaceofResidence")?.Value,
				OlympicSolidarity = string.Equals(xElement.Attribute("OlympicSolidarity")?.Value, "Y", StringComparison.OrdinalIgnoreCase)
			};
			// A missing or non-numeric Height fails TryParse and leaves Height untouched.
			if (int.TryParse(xElement.Attribute("Height")?.Value.ToString(CultureInfo.InvariantCulture), out var height))
			{
				person.Height = height;
			}
			// Only the exact form yyyy-MM-dd is accepted, e.g. "1999-03-07"; anything else leaves
			// BirthDate unset.
			if (DateTime.TryParseExact(xElement.Attribute("BirthDate")?.Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var birthDate))
			{
				person.BirthDate = birthDate;
			}
			importInformationPerson.Accreditations = CreateAccreditation(xElement);
			// Only an exact "M" sets Male; any other or missing value keeps the Person's default
			// gender.
			if (xElement.Attribute("Gender") != null
			    && xElement.Attribute("Gender").Value.Equals("M"))
			{
				person.Gender = Gender.Male;
			}
			XElement registeredEventsNode = xElement.Element("Discipline");
			person.FederationId = registeredEventsNode?.Attribute("IFId")?.Value;
			importInformationPerson.Person = person;
			// The Person's own accreditation map starts empty; the accreditations read above stay
			// on the import record, not on the Person.
			importInformationPerson.Person.Accreditations = new Dictionary<CompetitionSetting, Accreditation>();
			importInformationPerson.CategoryType = null;
			// Category data is resolved only when MainFunctionId is AA01; otherwise CategoryType
			// stays null and is passed on as null to the element group lookups below.
			if (xElement.Attribute("MainFunctionId")?.Value == "AA01")
			{
				var categories = GetCategoryInformation(competitionEvent, registeredEventsNode?.Elements("RegisteredEvent"));

				// With several RegisteredEvent elements only the first one's category is used;
				// with none, CodeIndex falls back to 0 and the other fields stay null.
				importInformationPerson.CategoryType = categories.FirstOrDefault()?.CategoryType;
				importInformationPerson.CategoryLevel = categories.FirstOrDefault()?.CategoryLevel;
				importInformationPerson.CodeIndex = categories.FirstOrDefault()?.CodeIndex ?? 0;
				importInformationPerson.CustomLevelName = categories.FirstOrDefault()?.CustomLevelName;
			}
			var alternates = registeredEventsNode?.Elements("RegisteredEvent");
			importInformationPerson.IsSubstitute = GetIsSubstitute(alternates);
			if (registeredEventsNode == null) return importInformationPerson;
			// Only the first RegisteredEvent feeds the statistic and extended data; it is null if
			// Discipline has no such child.
			XElement registeredEvent = registeredEventsNode.Element("RegisteredEvent");
			importInformationPerson.University = GetUniversityNames(registeredEventsNode);
			importInformationPerson.Statistic = _statisticImporter.GetStatistic(registeredEvent);

			ElementGroup elementGroupShort = AutoMapperExtensions.GetElementGroupShort(importInformationPerson.CategoryType);
			ElementGroup elementGroupFree = AutoMapperExtensions.GetElementGroupFree(importInformationPerson.CategoryType);
			importInformationPerson.PlannedElementsShort = this.ExtendedInformationImporter.GetPlannedElementsShort(registeredEvent, Mapper.Map<ElementGroupDto>(elementGroupShort));
			importInformationPerson.PlannedElementsFree = this.ExtendedInformationImporter.GetPlannedElementsFree(registeredEvent, Mapper.Map<ElementGroupDto>(elementGroupFree));
			importInformationPerson.MusicShort = this.ExtendedInformationImporter.GetMusicShort(registeredEvent);
			// GetMusicShort and GetMusicFree must return an object here, since their Rhythms are
			// assigned right away.
			importInformationPerson.MusicShort.Rhythms = this.ExtendedInformationImporter.GetRhythmsShort(registeredEvent);
			importInformationPerson.MusicFree = this.ExtendedInformationImporter.GetMusicFree(registeredEvent);
			importInformationPerson.MusicFree.Rhythms = this.ExtendedInformationImporter.GetRhythmsFree(registeredEvent);
			importInformationPerson.Coaches = this.ExtendedInformationImporter.GetCoaches(registeredEvent);
			importInformationPerson.EntryOrder = this.ExtendedInformationImporter.GetEntryOrder(registeredEvent);

			var club = this.ExtendedInformationImporter.GetClub(registeredEvent);
			importInformationPerson.Club = club;
			importInformationPerson.Person.Club = club;

			return importInformationPerson;
		}

		/// <summary>
		/// Returns one entry per RegisteredEvent in document order, built from its Event attribute,
		/// which may be null; a null sequence gives an empty list.
		/// </summary>
		private IList<ImportInformationBase> GetCategoryInformation(CompetitionEvent competitionEvent, IEnumerable<XElement> registeredEvents)
		{
			var result = new List<ImportInformationBase>();
			if (registeredEvents == null)
			{
				return result;
			}

			result.AddRange(registeredEvents.Select(registeredEvent => registeredEvent.Attribute("Event")?.Value).Select(rsc => GetSingleCategoryInformation(competitionEvent, rsc)));
			return result;
		}

		/// <summary>
		/// True only when there is at least one RegisteredEvent and every one has Substitute "Y";
		/// the first other value returns false at once. E.g. Y,Y gives true, Y,N gives false, no
		/// events gives false.
		/// </summary>
		private static bool GetIsSubstitute(IEnumerable<XElement> registeredEvents)
		{
			if (registeredEvents == null)
			{
				return false;
			}

			bool isSubstitute=false;

			foreach (XElement registeredEvent in registeredEvents)
			{
				if (registeredEvent.Attribute("Substitute")?.Value == "Y")
				{
					isSubstitute = true; 
				}
				else
				{
					return false;
				}
			}

			return isSubstitute;
		}

		/// <summary>
		/// Reads DisciplineEntry elements whose Type is exactly UNIVERSITY: the Code attribute,
		/// compared case-insensitively, picks the field and the Value attribute gives its text.
		/// Later entries overwrite earlier ones, so between NAME and LONGNAME the last wins;
		/// unknown codes are ignored.
		/// </summary>
		private static University GetUniversityNames(XContainer disciplineNode)
		{
			var universityElements = disciplineNode.Elements("DisciplineEntry").Where(element => string.Equals(element.Attribute("Type")?.Value, "UNIVERSITY"));
			string noc = string.Empty;
			string country = string.Empty;
			University university = new University();
			foreach (var element in universityElements)
			{
				string value = element.Attribute("Code")?.Value ?? string.Empty;
				string code = element.Attribute("Value")?.Value;

				switch (value.ToUpper())
				{
					case "LONGNAME":
					case "NAME":
						university.Name = code;
						break;
					case "CITY":
						university.City = code;
						break;
					case "SHORTNAME":
						university.ShortName = code;
						break;
					case "COUNTRY":
						country = code;
						break;
					case "NOC":
						noc = code;
						break;
				}
			}

			university.Country = country;
			// A Nation is created only when a NOC code was given, carrying the country text as its
			// long name.
			university.Nation = string.IsNullOrEmpty(noc) ? null : new Nation(){NocCode = noc, LongName = country};

			// With no field filled, null is returned instead of an empty University.
			if (string.IsNullOrEmpty(university.City) && string.IsNullOrEmpty(university.Name) && string.IsNullOrEmpty(university.ShortName) && string.IsNullOrEmpty(university.Country) && university.Nation == null)
			{
				university = null;
			}

			return university;

		}
	}
}
