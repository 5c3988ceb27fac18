/*
 * Formats the coaches of a competitor for printing by delegating each coach to PrintNames and
 * joining the results with ", ". The Person overloads return null, so GetNamesFrom(Person) yields
 * two entries with null content, while the Competitor overloads do the real work.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using ServiceContracts.Names;

namespace MelbeVex.Print.Reports.SectionHelper.PrintNames
{
    public class CoachNamesGenerator : IPrintCoachesNamesGenerator
    {
        public IPrintNamesGenerator PrintNames { get; set; }

        /// <summary>
        /// Joins LastName2 and FirstName2 with a space, last name first; with both empty the result
        /// is a single space.
        /// </summary>
        public string GetNameAdditionalLanguageFrom(Person person)
        {
            return person.LastName2 + " " + person.FirstName2;
        }

        public string GetNameLongFrom(Competitor competitor)
        {
            if (competitor == null) return string.Empty;
            var coach = string.Empty;
            foreach (var person in competitor.Coaches)
            {
                // The separator is added only once text has accumulated, so two coaches named A
                // and B give "A, B", and a first coach whose name comes out empty causes no
                // leading comma.
                if (!string.IsNullOrEmpty(coach)) coach += ", ";
                // PrintNames must be set before use, since the call fails when it is null.
                coach += PrintNames.GetNameLongFrom(person);
            }
            return coach;
        }

        public string GetNameLongFrom(Person person)
        {
            return null;
        }

        public List<OutputName> GetNamesFrom(Person person)
        {
            return new List<OutputName>
            {
                new OutputName{Content = GetNameShortFrom(person), OutputType = OutputNamesType.ShortName},
                new OutputName{Content = GetNameLongFrom(person), OutputType = OutputNamesType.LongName}

            };
        }

        public List<OutputName> GetNamesFrom(Competitor competitor)
        {
            return new List<OutputName>
            {
                new OutputName{Content = GetNameShortFrom(competitor), OutputType = OutputNamesType.ShortName},
                new OutputName{Content = GetNameLongFrom(competitor), OutputType = OutputNamesType.LongName}
            };
        }

        public string GetNameShortFrom(Competitor competitor)
        {
            if (competitor == null) return string.Empty;
            var coach = string.Empty;
            foreach (var person in competitor.Coaches)
            {
                if (!string.IsNullOrEmpty(coach)) coach += ", ";
                coach += PrintNames.GetNameShortFrom(person);
            }
            return coach;
        }

        public string GetNameShortFrom(Person person)
        {
            return null;
        }

        /// <summary>
        /// Returns this same instance without changing any state.
        /// </summary>
        public INamesGenerator WithTruncation()
        {
            return this;
        }
    } 
}
