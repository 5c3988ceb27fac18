/*
 * Computes short names for each competitor kind as a visitor driven by PrintNamesGenerator. Each
 * path uses a stored additional short name unless the generator is GeneratedOnly or that name is
 * empty. Otherwise a person's name is generated from first-name initials and the case-corrected
 * last name within SHORT_NAME_LENGTH. A couple's name joins both partners' short names, and teams
 * fall back to GetName.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.Print.Reports.SectionHelper.PrintNames;

public class PrintShortName : APrintName, ICompetitorVisitor<string>
{
    private const int SHORT_NAME_LENGTH = 18;
    private PrintNamesGenerator _namesGenerator;

    public PrintShortName(PrintNamesGenerator generator)
        : base(generator)
    {
        _namesGenerator = generator;
    }

    public string Visit(Single single)
    {
        return GetPersonShortName(single.Person);
    }

    public string Visit(Couple couple)
    {
        return GetCoupleShortName(couple);
    }

    public string Visit(Team team)
    {
        return GetTeamShortName(team);
    }

    public string Visit(SynchronizedTeam synchronizedTeam)
    {
        return GetSynchronizedTeamShortName(synchronizedTeam);
    }

    public string GetPersonShortName(Person person)
    {
        var name = PrintNamesGenerator.GetAdditionalName(person).ShortName;
        if (!PrintNamesGenerator.GeneratedOnly && !string.IsNullOrEmpty(name))
            return name;

        // In additional-language mode, the plain "LastName FirstName" form is returned, without
        // initials and without the length limit.
        if (_namesGenerator.AdditionalLanguageMode())
            return person.LastName + " " + person.FirstName;

        name = GenerateName(GetFirstNameInitials(person.FirstName), CorrectCaseLastName(person.LastName), SHORT_NAME_LENGTH);
        return name;
    }

    /// <summary>
    /// Returns the index of whichever comes first, the first '-' or the first ' '. It returns 100
    /// if neither occurs and -1 for null; for example, "Anna-Lena Maria" gives 4.
    /// </summary>
    private static int FirstOccurrence(string firstname)
    {
        if (firstname == null)
            return -1;

        var spaceIndex = firstname.IndexOf("-", StringComparison.Ordinal);
        var hyphenIndex = firstname.IndexOf(" ", StringComparison.Ordinal);

        if (hyphenIndex < 0) hyphenIndex = 100;
        if (spaceIndex < 0) spaceIndex = 100;

        if (spaceIndex >= hyphenIndex)
            return hyphenIndex;
        return spaceIndex;
    }


    private string GetCoupleShortName(Couple couple)
    {
        var name = PrintNamesGenerator.GetAdditionalName(couple).ShortName;
        if (PrintNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(name))
            name = GetPersonShortName(couple.Lady) + " / " + GetPersonShortName(couple.Man);
        return name;
    }

    private static string GetFirstNameInitials(string firstName)
    {
        if (String.IsNullOrEmpty(firstName))
            return string.Empty;

        firstName = firstName.Trim();
        // A single-part name yields just its first letter; for example, "Maria" gives "M".
        if (!firstName.Contains(" ") && !firstName.Contains("-"))
            return firstName.Substring(0, 1);

        string ret = "";
        // Takes one letter per part: "Anna-Lena Maria" gives "A" and leaves "Lena Maria", which
        // gives "AL" and leaves "Maria". That last letter is appended after the loop, so the
        // result is "ALM".
        while (firstName.IndexOf(" ", StringComparison.Ordinal) > 0 ||
               firstName.IndexOf("-", StringComparison.Ordinal) > 0)
        {
            ret += firstName.Substring(0, 1);
            firstName = firstName.Remove(0, FirstOccurrence(firstName) + 1);
        }

        ret += firstName.Substring(0, 1);
        return ret.Trim();
    }


    private string GetSynchronizedTeamShortName(SynchronizedTeam synchronizedTeam)
    {
        var name = PrintNamesGenerator.GetAdditionalName(synchronizedTeam).ShortName;
        if (PrintNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(name))
            name = synchronizedTeam.GetName();
        return name;
    }

    private string GetTeamShortName(Team team)
    {
        var name = PrintNamesGenerator.GetAdditionalName(team).ShortName;
        if (PrintNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(name))
            name = team.GetName();
        return name;
    }
}
