/*
 * Builds the television long name for each kind of competitor through the visitor methods, reading
 * flags, settings and stored names from the shared TelevisionNamesGenerator. A person gets a
 * stored long name when one exists and generation is not forced; otherwise the name is "First
 * LAST", capped at 35 characters. Names flagged by IsAsianSwapName are put family-first when the
 * competition enables swapping. Couples join the two partners' person long names through
 * GenerateCouple, while teams fall back to their own GetName.
 */
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.Welvitor.Helper;

public class TelevisionLongName : ATelevisionName, ICompetitorVisitor<string>
{
    private const int LONG_NAME_LENGTH = 35;

    public TelevisionLongName(TelevisionNamesGenerator televisionNamesGenerator) : base(televisionNamesGenerator)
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
        string televisionAdditionalLongName = TelevisionNamesGenerator.GetAdditionalName(person).LongName;
        if (!TelevisionNamesGenerator.GeneratedOnly && !string.IsNullOrEmpty(televisionAdditionalLongName))
        {
            return televisionAdditionalLongName;
        }

        if (TelevisionNamesGenerator.AdditionalLanguageMode())
        {
            // In additional-language mode the name is "Last First" as entered, with no uppercasing
            // and no length cap.
            return $"{person.LastName} {person.FirstName}";
        }

        if (IsAsianSwapName(person) && TelevisionNamesGenerator.SwapNames())
        {
            string? familyName = person.LastName?.ToUpper();
            // The family-first form is used when it fits in 35 characters. Otherwise the arguments
            // are reversed, so GenerateNameLong, which keeps only its second argument when over
            // length, cuts the family name alone.
            televisionAdditionalLongName = $"{familyName} {person.FirstName}".Length <= LONG_NAME_LENGTH
                ? GenerateNameLong(familyName!, person.FirstName, LONG_NAME_LENGTH)
                : GenerateNameLong(person.FirstName, familyName, LONG_NAME_LENGTH);
        }
        else
        {
            // Example: first name "Anna" and last name "Smith" give "Anna SMITH", 10 characters,
            // returned unchanged.
            televisionAdditionalLongName = GenerateNameLong(person.FirstName, person.LastName?.ToUpper(), LONG_NAME_LENGTH);
        }

        return televisionAdditionalLongName;
    }

    private string GenerateNameLong(string personFirstName, string? personLastName, int maxLength)
    {
        string name = $"{personFirstName} {personLastName}";
        if (name.Length <= maxLength)
        {
            return name;
        }

        // Over the limit the first name is dropped and only the last-name argument is cut to
        // maxLength. A "*" is appended when truncation info is enabled on the shared generator.
        if (!TelevisionNamesGenerator.EnableTruncationInfo)
        {
            return Truncate(personLastName, maxLength);
        }

        return Truncate(personLastName, maxLength) + "*";
    }

    private string GetCoupleLongName(Couple couple)
    {
        string televisionAdditionalLongName = TelevisionNamesGenerator.GetAdditionalName(couple).LongName;
        // Without a usable stored couple name, each partner goes through GetPersonLongName, so the
        // person rules, including the 35-character cap, apply to each partner before
        // GenerateCouple joins them.
        if (TelevisionNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(televisionAdditionalLongName))
        {
            string ladyName = GetPersonLongName(couple.Lady);
            string manName = GetPersonLongName(couple.Man);
            return GenerateCouple(ladyName, manName);
        }

        return televisionAdditionalLongName;
    }

    private string GetSynchronizedTeamLongName(SynchronizedTeam synchronizedTeam)
    {
        string televisionAdditionalLongName = TelevisionNamesGenerator.GetAdditionalName(synchronizedTeam).LongName;
        if (TelevisionNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(televisionAdditionalLongName))
        {
            televisionAdditionalLongName = synchronizedTeam.GetName();
        }

        return televisionAdditionalLongName;
    }

    private string GetTeamLongName(Team team)
    {
        string televisionAdditionalLongName = TelevisionNamesGenerator.GetAdditionalName(team).LongName;
        // Team long names are not length-limited here: without a usable stored name, GetName is
        // returned as is.
        if (TelevisionNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(televisionAdditionalLongName))
        {
            televisionAdditionalLongName = team.GetName();
        }

        return televisionAdditionalLongName;
    }
}
