/*
 * Builds the compact team name that the names generator uses in Olympic mode, for couples, teams
 * and synchronized teams. Each method returns the stored team name unless generation is forced or
 * it is empty. Couples become the two uppercase last names joined by the generator's separator,
 * sharing a 20-character budget. Teams and synchronized teams use their Name, capped at 21
 * characters. When truncation info is on, a "*" marks any generated name that was cut.
 */
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Welvitor.Helper;

public partial class TelevisionTeamName : ATelevisionName, ICompetitorVisitor<string>
{
    /// <summary>
    /// Each partner's share of the couple budget. The pair together may use twice this, 20
    /// characters, not counting the separator.
    /// </summary>
    private const int COUPLE_PART_NAME_LENGTH = 10;
    private const int TEAM_NAME_LENGTH = 21;

    public TelevisionTeamName(TelevisionNamesGenerator televisionNamesGenerator) : base(televisionNamesGenerator)
    {
    }

    public string Visit(Couple couple)
    {
        return GetCoupleTelevisionName(couple);
    }

    public string Visit(Team team)
    {
        return GetTeamTelevisionName(team);
    }

    public string Visit(SynchronizedTeam synchronizedTeam)
    {
        return GetSynchronizedTelevisionName(synchronizedTeam);
    }

    public string GetCoupleTelevisionName(Couple couple)
    {
        var televisionAdditionalLongName = TelevisionNamesGenerator.GetAdditionalName(couple).TeamName;
        if (!TelevisionNamesGenerator.GeneratedOnly && !string.IsNullOrEmpty(televisionAdditionalLongName))
        {
            return televisionAdditionalLongName;
        }

        // Last names are uppercased before they are measured, so the budget applies to the
        // displayed text.
        televisionAdditionalLongName = GenerateTelevisionCoupleName(couple.Lady?.LastName.ToUpper(),
            couple.Man?.LastName.ToUpper(),
            COUPLE_PART_NAME_LENGTH);
        return televisionAdditionalLongName;
    }

    public string GetSynchronizedTelevisionName(SynchronizedTeam synchronizedTeam)
    {
        string televisionAdditionalLongName = TelevisionNamesGenerator.GetAdditionalName(synchronizedTeam).TeamName;
        if (!TelevisionNamesGenerator.GeneratedOnly && !string.IsNullOrEmpty(televisionAdditionalLongName))
        {
            return televisionAdditionalLongName;
        }

        televisionAdditionalLongName = GenerateTelevisionSynchronizedTeamName(synchronizedTeam.Name!, TEAM_NAME_LENGTH);
        return televisionAdditionalLongName;
    }

    public string GetTeamTelevisionName(Team team)
    {
        string televisionAdditionalLongName = TelevisionNamesGenerator.GetAdditionalName(team).TeamName;
        if (!TelevisionNamesGenerator.GeneratedOnly && !string.IsNullOrEmpty(televisionAdditionalLongName))
        {
            return televisionAdditionalLongName;
        }

        televisionAdditionalLongName = GenerateTelevisionTeamName(team.Name!, TEAM_NAME_LENGTH);
        return televisionAdditionalLongName;
    }

    private string GenerateTelevisionCoupleName(string ladyLastName, string manLastName, int maxLength)
    {
        // Lengths are measured without the separator, so "SMITH" and "JONES" (10 of 20 characters)
        // pass straight through as "SMITH / JONES" outside Olympic mode.
        if (ladyLastName.Length + manLastName.Length <= maxLength * 2)
        {
            return ladyLastName + TelevisionNamesGenerator.GetCoupleNameSeparator() + manLastName;
        }

        string ladyName = ladyLastName;
        string manName = manLastName;

        // When both names are over 10, each is cut to 10. When only one is over, it also gets the
        // room the shorter name leaves: a 15-letter lady name with an 8-letter man name (23 > 20)
        // gives the lady 10 + (10 - 8) = 12 characters.
        if (ladyLastName.Length > maxLength && manLastName.Length > maxLength)
        {
            ladyName = Truncate(ladyLastName, maxLength);
            manName = Truncate(manLastName, maxLength);
        }
        else if (ladyLastName.Length > maxLength)
        {
            ladyName = Truncate(ladyLastName, maxLength + (maxLength - manLastName.Length));
        }
        else
        {
            manName = Truncate(manLastName, maxLength + (maxLength - ladyLastName.Length));
        }

        // The "*" goes after the man's name, at the end of the whole couple string, and only on
        // this shortening path.
        if (TelevisionNamesGenerator.EnableTruncationInfo)
        {
            return ladyName + TelevisionNamesGenerator.GetCoupleNameSeparator() + manName + "*";
        }

        return ladyName + TelevisionNamesGenerator.GetCoupleNameSeparator() + manName;
    }

    private string GenerateTelevisionSynchronizedTeamName(string synchronizedTeamName, int maxLength)
    {
        // A 21-character name is returned as is; at 22 characters it goes to Truncate with the
        // limit of 21.
        if (synchronizedTeamName.Length <= maxLength)
        {
            return synchronizedTeamName ?? "";
        }

        if (TelevisionNamesGenerator.EnableTruncationInfo)
        {
            return Truncate(synchronizedTeamName, maxLength) + "*";
        }

        return Truncate(synchronizedTeamName, maxLength) ?? "";
    }

    private string GenerateTelevisionTeamName(string teamName, int maxLength)
    {
        // Teams follow the same rule as synchronized teams: up to 21 characters unchanged, longer
        // names cut by Truncate and marked with "*" when truncation info is enabled.
        if (teamName.Length <= maxLength)
        {
            return teamName;
        }

        if (TelevisionNamesGenerator.EnableTruncationInfo)
        {
            return Truncate(teamName, maxLength) + "*";
        }

        return Truncate(teamName, maxLength) ?? "";
    }
}
