/*
 * Central television naming service. It owns one instance of each name visitor (short, long,
 * family and team), passes itself to each, and routes person and competitor requests to them. The
 * visitors call back into it for the state they share: the generated-only and truncation flags,
 * competition settings from the properties cache, and stored additional names. GetNamesFrom
 * bundles three names into OutputName entries. WithTruncation changes the flag on this instance,
 * so it affects all four visitors and every later call.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using ServiceContracts.Names;

namespace MelbeVex.Welvitor.Helper;

public class TelevisionNamesGenerator : ITelevisionNamesGenerator
{
    /// <summary>
    /// Source of the competition settings read by AdditionalLanguageMode, OlympicNamesMode and
    /// SwapNames. Only the first constructor assigns it.
    /// </summary>
    private readonly ICompetitionPropertiesCache _competitionPropertiesCache;
    private readonly TelevisionFamilyName _televisionFamilyName;
    private readonly TelevisionLongName _televisionLongName;
    private readonly TelevisionShortName _televisionShortName;
    private readonly TelevisionTeamName _televisionTeamName;

    /// <summary>
    /// Set to true by either WithTruncation method and never reset here. The visitors read it to
    /// append "*" to a name they had to cut.
    /// </summary>
    public bool EnableTruncationInfo { get; private set; }
    /// <summary>
    /// When true, the visitors ignore stored additional names and build names from the person or
    /// team data. It can only be set through the second constructor.
    /// </summary>
    public bool GeneratedOnly { get; }

    /// <summary>
    /// Leaves GeneratedOnly false, so stored additional names take precedence whenever they are
    /// non-empty.
    /// </summary>
    public TelevisionNamesGenerator(ICompetitionPropertiesCache competitionPropertiesCache)
    {
        _competitionPropertiesCache = competitionPropertiesCache;
        // Each visitor receives this instance and reads its flags when a name is requested, so
        // later changes such as WithTruncation still reach them.
        _televisionShortName = new TelevisionShortName(this);
        _televisionLongName = new TelevisionLongName(this);
        _televisionFamilyName = new TelevisionFamilyName(this);
        _televisionTeamName = new TelevisionTeamName(this);
    }

    public TelevisionNamesGenerator(bool generateOnly)
    {
        GeneratedOnly = generateOnly;
        _televisionShortName = new TelevisionShortName(this);
        _televisionLongName = new TelevisionLongName(this);
        _televisionFamilyName = new TelevisionFamilyName(this);
        _televisionTeamName = new TelevisionTeamName(this);
    }

    public string GetFamilyNameFrom(Person person)
    {
        return _televisionFamilyName.GetPersonFamilyName(person);
    }

    public string GetNameAdditionalLanguageFrom(Person person)
    {
        // Joins the second last name and second first name with a space, bypassing the visitors,
        // stored names and length limits. A null part concatenates as empty.
        return person.LastName2 + " " + person.FirstName2;
    }

    public string GetNameLongFrom(Person person)
    {
        return _televisionLongName.GetPersonLongName(person);
    }

    /// <summary>
    /// A null competitor gives an empty string. Otherwise Accept dispatches to the long-name
    /// visitor's Visit overload for the competitor's kind.
    /// </summary>
    public string GetNameLongFrom(Competitor? competitor)
    {
        if (competitor != null)
        {
            return competitor.Accept(_televisionLongName); 
        }
        return string.Empty;
    }

    /// <summary>
    /// Entries come in a fixed order: short, long, then family name, each tagged with its
    /// OutputNamesType.
    /// </summary>
    public List<OutputName> GetNamesFrom(Person person)
    {
        List<OutputName> names =
        [
            new OutputName
            {
                Content = GetNameShortFrom(person), OutputType = OutputNamesType.ShortName
            },
            new OutputName
            {
                Content = GetNameLongFrom(person), OutputType = OutputNamesType.LongName
            },
            new OutputName
            {
                Content = GetFamilyNameFrom(person), OutputType = OutputNamesType.FamilyName
            }
        ];
        return names;
    }

    /// <summary>
    /// Competitors get a team name in place of the family name. With a null competitor, all three
    /// contents are empty strings.
    /// </summary>
    public List<OutputName> GetNamesFrom(Competitor? competitor)
    {
        List<OutputName> names =
        [
            new OutputName
            {
                Content = GetNameShortFrom(competitor), OutputType = OutputNamesType.ShortName
            },
            new OutputName
            {
                Content = GetNameLongFrom(competitor), OutputType = OutputNamesType.LongName
            },
            new OutputName
            {
                Content = GetTeamNameFrom(competitor), OutputType = OutputNamesType.TeamName
            }
        ];
        return names;
    }

    public string GetNameShortFrom(Person person)
    {
        return _televisionShortName.GetPersonShortName(person);
    }

    public string GetNameShortFrom(Competitor? competitor)
    {
        if (competitor != null)
        {
            return competitor.Accept(_televisionShortName);
    }
    return string.Empty;
    }

    public string GetTeamNameFrom(Competitor? competitor)
    {
        if (competitor != null)
        {
            // Only Olympic mode uses the dedicated team-name visitor; otherwise the team name is
            // the same text as the long name.
            return OlympicNamesMode() ? competitor.Accept(_televisionTeamName) : competitor.Accept(_televisionLongName);
        }
        return string.Empty;
    }

    /// <summary>
    /// Explicit interface version. Both WithTruncation methods mutate and return this same
    /// instance.
    /// </summary>
    ITelevisionNamesGenerator ITelevisionNamesGenerator.WithTruncation()
    {
        this.EnableTruncationInfo = true;
        return this;
    }

    public INamesGenerator WithTruncation()
    {
        this.EnableTruncationInfo = true;
        return this;
    }

    public bool AdditionalLanguageMode()
    {
        // Any additional language other than English counts as additional-language mode, which
        // makes the person visitors return names as entered instead of formatted ones.
        return _competitionPropertiesCache.AdditionalLanguage != MelbeVex.Infrastructure.DomainModel.Competition.AdditionalLanguage.English;
    }

    public AdditionalNamePerson GetAdditionalName(Person person)
    {
        // Stored names are keyed by the runtime type name of this generator. The fallback object
        // has every field empty and is not added to the dictionary, so the callers' IsNullOrEmpty
        // checks fall through to a generated name.
        if (person.AdditionalNames.TryGetValue(this.GetType().Name, out AdditionalNamePerson televisionAdditionalName))
        {
            return televisionAdditionalName;
        }

        AdditionalNamePerson additionalName = new()
        {
            LongName = string.Empty,
            MediumName = string.Empty,
            ShortName = string.Empty,
            FamilyName = string.Empty
        };
        return additionalName;
    }

    public AdditionalNameCompetitor GetAdditionalName(Competitor competitor)
    {
        // The same lookup and empty fallback as for persons, but the fallback carries a TeamName
        // field instead of a family name.
        if (competitor.AdditionalNames.TryGetValue(this.GetType().Name, out AdditionalNameCompetitor televisionAdditionalName))
        {
            return televisionAdditionalName;
        }

        AdditionalNameCompetitor additionalName = new()
        {
            LongName = string.Empty,
            MediumName = string.Empty,
            ShortName = string.Empty,
            TeamName = string.Empty
        };
        return additionalName;
    }

    public AdditionalNameCompetitor GetAdditionalName(Team team)
    {
        if (team.AdditionalNames.TryGetValue(this.GetType().Name, out AdditionalNameCompetitor televisionAdditionalName))
        {
            return televisionAdditionalName;
        }

        AdditionalNameCompetitor additionalName = new()
        {
            LongName = string.Empty,
            MediumName = string.Empty,
            ShortName = string.Empty,
            TeamName = string.Empty
        };
        return additionalName;
    }

    public AdditionalNameCompetitor GetAdditionalName(SynchronizedTeam synchronizedTeam)
    {
        if (synchronizedTeam.AdditionalNames.TryGetValue(this.GetType().Name, out AdditionalNameCompetitor televisionAdditionalName))
        {
            return televisionAdditionalName;
        }

        AdditionalNameCompetitor additionalName = new()
        {
            LongName = string.Empty,
            MediumName = string.Empty,
            ShortName = string.Empty,
            TeamName = string.Empty
        };
        return additionalName;
    }

    public string GetCoupleNameSeparator()
    {
        // The team-name visitor joins couple last names with this: "SMITH" and "JONES" give
        // "SMITH/JONES" in Olympic mode and "SMITH / JONES" otherwise.
        return OlympicNamesMode() ? "/" : " / ";
    }

    public bool OlympicNamesMode()
    {
        return this._competitionPropertiesCache.IsOlympicMode;
    }

    public bool SwapNames()
    {
        return this._competitionPropertiesCache.SwapAsianNamesForTv;
    }
}
