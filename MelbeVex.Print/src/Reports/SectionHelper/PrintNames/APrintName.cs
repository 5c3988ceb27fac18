/*
 * Base for print name formatters, holding the PrintNamesGenerator whose modes steer name order and
 * truncation. CorrectCaseLastName upper-cases a last name but keeps listed particles lower case
 * and Mc prefixes mixed. GenerateName fits a name into a maximum length by abbreviating the first
 * name, then dropping it, then cutting the last name.
 */
using System;
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;


namespace MelbeVex.Print.Reports.SectionHelper.PrintNames
{
    public abstract class APrintName
    {
        public PrintNamesGenerator PrintNamesGenerator { get; }
        private readonly List<string> _lowerCaseWords = new List<string>() { "da", "de", "dei", "del", "den", "der", "di", "dos", "du", "la", "le", "los", "ter", "van", "vander", "von" };

        protected APrintName(PrintNamesGenerator printNamesGenerator )
        {
            PrintNamesGenerator = printNamesGenerator;
        }

        protected string CorrectCaseLastName(string lastname)
        {
            if (string.IsNullOrEmpty(lastname))
            {
                return string.Empty;
            }
            // Example: "van der berg" becomes "VAN DER BERG"; DER is found between spaces and VAN
            // at the start, so both are lowered, giving "van der BERG". A particle is lowered only
            // where a space follows it.
            lastname = lastname.ToUpper();
            foreach (var lowerCaseWord in _lowerCaseWords)
            {
                if (lastname.Contains(" " + lowerCaseWord.ToUpper() + " ") || lastname.IndexOf(lowerCaseWord.ToUpper(), StringComparison.InvariantCulture) == 0)
                {
                    lastname = lastname.Replace(lowerCaseWord.ToUpper() + " ", lowerCaseWord + " ");
                }
            }
            string[] lastNames = lastname.Split(' ');
            for (int i = 0; i < lastNames.Length; i++)
            {
                // Within a word starting with MC every MC is replaced, so "MCDONALD" becomes
                // "McDONALD".
                if (lastNames[i].StartsWith("MC"))
                {
                    lastNames[i] = lastNames[i].Replace("MC", "Mc");
                }
            }
            lastname = "";
            for (int i = 0; i < lastNames.Length; i++)
            {
                lastname += lastNames[i] + " ";
            }
            return lastname.Trim();
        }

        protected string GenerateName(string personFirstName, string personLastName, int maxLength)
        {
            string fullLongName;
            if (PrintNamesGenerator.OlympicNamesMode())
            {
                fullLongName = personLastName + " " + personFirstName;
            }
            else
            {
                fullLongName = personFirstName + " " + personLastName;
            }
            if (fullLongName.Length <= maxLength)
            {
                return fullLongName;
            }

            // Example with maxLength 10, "Alexander" and "SMITH": the full 15 characters are too
            // long and 5 fits in 8, so the first name is cut to 10 - 5 - 2 = 3 letters, giving
            // "Ale. SMITH", or "SMITH Ale." in Olympic mode.
            if (personLastName?.Length <= maxLength - 2)
            {
                var tuncatedFirstName = Truncate(personFirstName, maxLength - personLastName.Length - 2);
                if (PrintNamesGenerator.OlympicNamesMode())
                {
                    return personLastName + " " + tuncatedFirstName + ".";
                }
                return tuncatedFirstName + ". " + personLastName;
            }

            if (personLastName?.Length <= maxLength)
            {
                return personLastName;
            }

            // When the last name alone is too long, maxLength - 1 letters are kept and a marker is
            // added: "." normally, ".*" when EnableTruncation is set.
            if (!PrintNamesGenerator.EnableTruncation)
            {
                return Truncate(personLastName, maxLength - 1) + ".";
            }

            return Truncate(personLastName, maxLength - 1) + ".*";
        }

        private static string Truncate(string name, int maxLength)
        {
            return name?.Length <= maxLength
                ? name
                : name?.Substring(0, maxLength);
        }
    }
}
