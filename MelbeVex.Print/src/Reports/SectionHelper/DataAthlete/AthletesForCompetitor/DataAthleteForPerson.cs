/*
 * Maps a Person onto a print dataAthlete row. Nation, club, gender, name and birth date come from
 * the person and the injected name helpers, and height is written both as a plain number and as
 * feet and inches. A missing nation or club leaves those fields null, while a zero height or a
 * missing birth date becomes an empty string.
 */
using System;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Print.Extensions;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete.AthletesForCompetitor
{
    public class DataAthleteForPerson : IDataAthleteForPerson
    {
        public IGenderShortNames GenderShortNames { get; set; }
        
        public IPrintNamesGenerator PrintNames { get; set; }

        public dataAthlete CreateDataAthleteFrom(Person person)
        {
            return new dataAthlete
                {
                    ID = person.Id.ToString(),
                    NOC = person.Nation?.NocCode,
                    NOC_Sort = person.Nation?.SortCode,
                    Gender = GenderShortNames.GetPersonGender(person.Gender),
                    DoB = GetDateOfBirth(person),
                    Height = GetHeight(person),
                    Nation = person.Nation?.LongName,
                    Height_ft = GetHeightInFeed(person.Height),
                    Height_m = GetHeight(person),
                    Name = PrintNames.GetNameLongFrom(person),
                    Club = person.Club?.Name,
                    ClubShort = person.Club?.ShortName,
                };
        }

        private static string GetDateOfBirth(Person person)
        {
            return person?.BirthDate?.ToPrintDate() ?? string.Empty;
        }

        private static string GetHeight(Person person)
        {
            if (person.Height != 0)
            {
                return person.Height.ToString();
            }
            else
            {
                return "";
            }
        }

        private static string GetHeightInFeed(int height)
        {
            if (height == 0)
            {
                return "";
            }

            // Worked case: 180 gives 180 * 0.032808 = 5.905, so feet is 5 and the remaining 0.905
            // times 12 rounds to 11, printed as 5'11".
            var feet = Convert.ToInt16(Math.Floor(height * 0.032808));
            var inches = Convert.ToInt16(Math.Round((height * 0.032808 - feet) * 12.0));
            // Rounding can reach 12: for 182 the value is 5.971, and 0.971 * 12 = 11.65 rounds to
            // 12. This carries it into feet, so 6' is printed rather than 5'12".
            if (inches == 12)
            {
                inches = 0;
                ++feet;
            }

            if (inches == 0)
            {
                return feet + "'";
            }

            return feet + "'" + inches + "\"";
        }
    }
}
