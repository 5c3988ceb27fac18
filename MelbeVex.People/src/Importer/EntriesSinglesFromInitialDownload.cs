/*
 * Reads single skaters from the Entry elements of a document whose DocumentCode contains SINGLES.
 * Each person gets its accreditations and a category derived from the document code, which is the
 * same for every entry in the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Athletes.Accreditation;

namespace MelbeVex.People.Importer
{
	public class EntriesSinglesFromInitialDownload : FromInitialDownloadBase, IEntriesSinglesFromInitialDownload
	{
		public IEnumerable<ImportInformationPerson> Parse(CompetitionEvent competitionEvent, XDocument document)
		{
			XElement root = document.Element("OdfBody");
			string rsc = root?.Attribute("DocumentCode")?.Value;
            // The test is case-sensitive. A null DocumentCode makes the comparison with true
            // succeed, so such a document yields an empty list.
            if (rsc?.Contains("SINGLES") != true)
            {
				return new List<ImportInformationPerson>();
			}

			return document.XPathSelectElements("OdfBody/Competition/Entry")
					.Select(element => CreatePersonFrom(competitionEvent, element, rsc));
		}

		private ImportInformationPerson CreatePersonFrom(CompetitionEvent competitionEvent, XElement xElement, string rsc)
		{
			ImportInformationPerson person = new ImportInformationPerson
			{
				Accreditations = CreateAccreditation(xElement)
			};
			ImportInformationBase informationBase = GetSingleCategoryInformation(competitionEvent, rsc);
			person.CategoryType = informationBase?.CategoryType;
			person.CategoryLevel = informationBase?.CategoryLevel;
			person.CodeIndex = informationBase?.CodeIndex ?? 0;
			person.CustomLevelName = informationBase?.CustomLevelName;

			return person;
		}
	}
}
