/*
 * Base for builders that turn one competitor into a print dataAthlete row through CreateFor. It
 * holds the helpers those builders share: merging coach text, formatting a birth date, reading the
 * first category entry's name and stripping illegal characters. ConcatCoaches and GetDateOfBirth
 * give an empty string for missing input, and GetEvent does so for a competitor with no entries
 * but yields null when the first entry has no category.
 */
using System;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Print.Extensions;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete
{
    public abstract class CompetitorDataAthlete
    {
        public abstract dataAthlete CreateFor();

        protected static string ConcatCoaches(string coachString, string coachPerson)
        {
            if (string.IsNullOrEmpty(coachString) && string.IsNullOrEmpty(coachPerson))
            {
                return string.Empty;
            }

            if (!string.IsNullOrEmpty(coachString) && string.IsNullOrEmpty(coachPerson))
            {
                return coachString;
            }

            if (string.IsNullOrEmpty(coachString) && !string.IsNullOrEmpty(coachPerson))
            {
                return coachPerson;
            }

            if (!string.IsNullOrEmpty(coachString) && !string.IsNullOrEmpty(coachPerson))
            {
                // When both are present the person-based name comes first with no space, so
                // coachString "B" and coachPerson "A" give "A,B".
                return coachPerson + "," +coachString ;
            }

            return string.Empty;
        }

        protected static string GetDateOfBirth(Person person)
        {
            return person?.BirthDate?.ToPrintDate() ?? string.Empty;
        }

        protected string GetEvent(Competitor competitor)
        {
            if (competitor.EntriesInCategories.Count <= 0)
            {
                return string.Empty;
            }
            var categoryEntry = competitor.EntriesInCategories.FirstOrDefault();
            return categoryEntry == null ? string.Empty : categoryEntry.Category?.Name;
        }

        protected static string RemoveIllegalCharacters(string music)
        {
            return music.RemoveIllegalCharacters();
        }
    }
}
