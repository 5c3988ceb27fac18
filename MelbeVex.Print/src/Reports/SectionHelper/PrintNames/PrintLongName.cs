/*
 * Produces long display names for each competitor kind through the visitor pattern: singles and
 * couples are built from their persons, teams from their own names. In every case the long name
 * from PrintNamesGenerator.GetAdditionalName is preferred. A generated name is used only when that
 * name is empty or GeneratedOnly is set.
 */
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Print.Reports.SectionHelper.PrintNames
{
    public class PrintLongName : APrintName, ICompetitorVisitor<string>
    {
        /// <summary>
        /// Upper bound passed to GenerateName for a person's generated name.
        /// </summary>
        private const int LONG_NAME_LENGTH = 35;

        public PrintLongName(PrintNamesGenerator printNamesGenerator)
            : base(printNamesGenerator)
        {
        }

        public string Visit(Single single)
        {
            return GetPersonLongName(single.Person);
        }
        
        public string Visit(Couple couple)
        {
            return GetCoupleLongName(couple);
        }

        public string Visit(Team team)
        {
            return GetTeamLongName(team);
        }

        public string Visit(SynchronizedTeam synchronizedTeam)
        {
            return GetSynchronizedTeamLongName(synchronizedTeam);
        }

        public string GetPersonLongName(Person person)
        {
            string fullName = PrintNamesGenerator.GetAdditionalName(person).LongName;

            if (PrintNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(fullName))
            {
                // In additional-language mode the raw last and first names are returned without
                // case correction or the 35-character limit.
                if (PrintNamesGenerator.AdditionalLanguageMode())
                {
                    return person.LastName + " " + person.FirstName;
                }
                fullName = GenerateName(person.FirstName, CorrectCaseLastName(person.LastName), LONG_NAME_LENGTH);
            }
            return fullName;
        }
        private string GetCoupleLongName(Couple couple)
        {
            string fullName = PrintNamesGenerator.GetAdditionalName(couple).LongName;
            if (PrintNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(fullName))
            {
                // Each partner goes through GetPersonLongName separately, lady first, so each may
                // come from its own additional name. Because the length limit applies per person,
                // two 20-character names give a 43-character result.
                fullName = GetPersonLongName(couple.Lady) + " / " + GetPersonLongName(couple.Man);
            }
            return fullName;
        }

        private string GetSynchronizedTeamLongName(SynchronizedTeam synchronizedTeam)
        {
            string longName = PrintNamesGenerator.GetAdditionalName(synchronizedTeam).LongName;
            if (PrintNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(longName))
            {
                longName = synchronizedTeam.GetName();
            }
            return longName;
        }

        private string GetTeamLongName(Team team)
        {
            string longName = PrintNamesGenerator.GetAdditionalName(team).LongName;
            if (PrintNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(longName))
            {
                longName = team.GetName();
            }
            return longName;
        }
    }
}
