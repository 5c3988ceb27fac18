/*
 * Builds the television short name, at most 18 characters, for each kind of competitor. A person
 * gets a stored short name unless generation is forced. Otherwise the first name is reduced to
 * initials and combined with the uppercase last name: the code tries "J. SMITH", then the form
 * without spaces in the first part, and finally the cut last name alone. Names flagged for
 * family-first order are swapped when the competition enables it. Couples join both partners'
 * short names, and teams use a stored short name or GetName.
 */
using System;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.Welvitor.Helper;

public class TelevisionShortName : ATelevisionName, ICompetitorVisitor<string>
{
    private const int SHORT_NAME_LENGTH = 18;

    public TelevisionShortName(TelevisionNamesGenerator televisionNamesGenerator) : base(televisionNamesGenerator)
    {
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
        string televisionAdditionalShortName = TelevisionNamesGenerator.GetAdditionalName(person).ShortName;
        if (!TelevisionNamesGenerator.GeneratedOnly && !string.IsNullOrEmpty(televisionAdditionalShortName))
        {
            return televisionAdditionalShortName;
        }

        if (TelevisionNamesGenerator.AdditionalLanguageMode())
        {
            // Additional-language mode returns "Last First" exactly as entered, without initials
            // or the 18-character cap.
            return $"{person.LastName} {person.FirstName}";
        }

        if (IsAsianSwapName(person) && TelevisionNamesGenerator.SwapNames())
        {
            string? upperLastName = person.LastName?.ToUpper();
            // Example: last name "Li" and first name "Wei" give "LI" and "W.". The compact "LIW."
            // has 4 characters, so GenerateNameShort returns "LI W.".
            string initials = GetFirstNameInitials(person.FirstName);
            // When even the compact swapped form is too long, only the cut last name is kept.
            televisionAdditionalShortName = (RemoveSpaces(upperLastName ?? "") + initials).Length <= SHORT_NAME_LENGTH
                ? GenerateNameShort(upperLastName, initials, SHORT_NAME_LENGTH)
                : GenerateNameShort(initials, upperLastName, SHORT_NAME_LENGTH);
        }
        else
            televisionAdditionalShortName = GenerateNameShort(GetFirstNameInitials(person.FirstName),
                person.LastName?.ToUpper(), SHORT_NAME_LENGTH);

        return televisionAdditionalShortName;
    }

    /// <summary>
    /// Returns the index of whichever of hyphen or space comes first. A missing separator is given
    /// 100 so that the one present wins the comparison; for example, "Anne-Marie Claire" gives 4.
    /// </summary>
    private static int FirstOccurrence(string firstName)
    {
        int firstHyphen = firstName.IndexOf("-", StringComparison.Ordinal);
        int firstSpace = firstName.IndexOf(" ", StringComparison.Ordinal);
        if (firstSpace < 0)
        {
            firstSpace = 100;
        }

        if (firstHyphen < 0)
        {
            firstHyphen = 100;
        }

        if (firstHyphen < firstSpace)
        {
            return firstHyphen;
        }

        return firstSpace;
    }

    private string GenerateNameShort(string personFirstName, string? personLastName, int maxLength)
    {
        // Example: initials "J.P." and "DUPONT" give "J.P. DUPONT", 11 characters, returned at
        // once.
        string name = $"{personFirstName} {personLastName}";
        if (name.Length <= maxLength)
        {
            return name;
        }

        // The second try drops spaces from the first argument and the separator. For example, "J."
        // with a 16-letter last name is 19 characters spaced but exactly 18 compact, so it is
        // accepted.
        name = RemoveSpaces(personFirstName) + personLastName;
        if (name.Length <= maxLength)
        {
            return name;
        }

        // Past both forms only the last-name argument is kept, cut by Truncate to maxLength. A "*"
        // is added when the shared generator has truncation info enabled.
        if (!TelevisionNamesGenerator.EnableTruncationInfo)
        {
            return Truncate(personLastName, maxLength);
        }

        return Truncate(personLastName, maxLength) + "*";
    }

    private string GetCoupleShortName(Couple couple)
    {
        string televisionAdditionalShortName = TelevisionNamesGenerator.GetAdditionalName(couple).ShortName;
        // In generated-only mode, or without a stored couple short name, each partner's short name
        // is built by GetPersonShortName and joined by GenerateCouple.
        if (TelevisionNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(televisionAdditionalShortName))
        {
            string ladyName = GetPersonShortName(couple.Lady);
            string manName = GetPersonShortName(couple.Man);
            return GenerateCouple(ladyName, manName);
        }

        return televisionAdditionalShortName;
    }

    private static string GetFirstNameInitials(string firstName)
    {
        // A null or empty first name yields no initials at all.
        if (string.IsNullOrEmpty(firstName))
        {
            return string.Empty;
        }

        firstName = firstName.Trim();

        // A one-word first name yields its first letter and a dot, for example "Anna" gives "A.".
        if (!firstName.Contains(" ") && !firstName.Contains("-"))
        {
            return firstName.Substring(0, 1) + ".";
        }

        string firstNameInitials = "";
        // Each pass takes the leading letter of the current part, then removes text up to and
        // including the first hyphen or space. For example, "Jean-Pierre" adds "J." and leaves
        // "Pierre", whose initial is appended after the loop, giving "J.P.".
        while (firstName!.IndexOf(" ", StringComparison.Ordinal) > 0 ||
               firstName.IndexOf("-", StringComparison.Ordinal) > 0)
        {
            firstNameInitials = firstNameInitials + firstName.Substring(0, 1) + ".";
            firstName = firstName.Remove(0, FirstOccurrence(firstName) + 1);
        }

        firstNameInitials = firstNameInitials + firstName.Substring(0, 1) + ".";
        return firstNameInitials.Trim();
    }

    private string GetSynchronizedTeamShortName(SynchronizedTeam synchronizedTeam)
    {
        string televisionAdditionalShortName = TelevisionNamesGenerator.GetAdditionalName(synchronizedTeam).ShortName;
        // Synchronized-team and team short names are not length-limited here: without a usable
        // stored name, GetName is returned as is.
        if (TelevisionNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(televisionAdditionalShortName))
        {
            televisionAdditionalShortName = synchronizedTeam.GetName();
        }

        return televisionAdditionalShortName;
    }

    private string GetTeamShortName(Team team)
    {
        string televisionAdditionalShortName = TelevisionNamesGenerator.GetAdditionalName(team).ShortName;
        if (TelevisionNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(televisionAdditionalShortName))
        {
            televisionAdditionalShortName = team.GetName();
        }

        return televisionAdditionalShortName;
    }

    /// <summary>
    /// Only space characters are removed and hyphens stay, so "MARY ANN" becomes "MARYANN".
    /// </summary>
    private static string RemoveSpaces(string personFirstName)
    {
        return personFirstName.Replace(" ", "");
    }
}
