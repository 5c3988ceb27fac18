/*
 * Reads Person elements from an ISU Calc XML export into Person objects, using the athlete list
 * when any Athlete_List element exists anywhere in the document and the official list otherwise.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace MelbeVex.People.Importer
{

	public class PeopleFromIsuCalc : IPeopleFromIsuCalc
	{
		public IEnumerable<Person> Parse(XDocument document)
		{
			bool peopleAsAthletes = document.Descendants("Athlete_List").Any();
			return
				from element in document.XPathSelectElements(peopleAsAthletes ? "ISUCalcFS/Athlete_List/Person" : "ISUCalcFS/Official_List/Person")
				select CreatePersonFrom(element);
		}
		private static Person CreatePersonFrom(XElement xElement)
		{
			// Nation is always created, with a null NocCode when PCT_NAT is missing.
			var person = new Person
			{
				FirstName = xElement.Attribute("PCT_GNAME")?.Value,
				LastName = xElement.Attribute("PCT_FNAME")?.Value,
				Nation = new Nation() { NocCode = xElement.Attribute("PCT_NAT")?.Value }
			};
			// Birthdays use the compact form yyyyMMdd, e.g. "19990307"; other forms leave
			// BirthDate unset.
			if (DateTime.TryParseExact(xElement.Attribute("PCT_BDAY")?.Value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var birthDate))
			{
				person.BirthDate = birthDate;
			}
			if (xElement.Attribute("PCT_GENDER") != null
			    && xElement.Attribute("PCT_GENDER").Value.Equals("M"))
			{
				person.Gender = Gender.Male;
			}
			return person;
		}
	}
}
