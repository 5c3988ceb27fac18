/*
 * Produces the printed short and long names of persons and competitors. It owns one PrintLongName
 * and one PrintShortName visitor, each built with a reference back to this generator. Competitor
 * names go through visitor dispatch, while the visitors query this instance for its modes, the
 * GeneratedOnly flag and stored additional names. Both modes read the optional competition
 * properties cache and report false without one. Stored additional names are looked up by this
 * generator's type name, and an all-empty record stands in when none is found.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Names;

namespace MelbeVex.Print.Reports.SectionHelper.PrintNames;

public class PrintNamesGenerator : IPrintNamesGenerator, INamesGenerator
{
    private readonly ICompetitionPropertiesCache _competitionPropertiesCache;
    private readonly PrintLongName _printLongName;
    private readonly PrintShortName _printShortName;

    /// <summary>
    /// Starts false and is switched on only by WithTruncation; nothing here switches it off again.
    /// </summary>
    public bool EnableTruncation { get; private set; }
    /// <summary>
    /// Set only by the bool constructor; the cache constructor leaves it false.
    /// </summary>
    public bool GeneratedOnly { get; }

    public PrintNamesGenerator(ICompetitionPropertiesCache competitionPropertiesCache)
    {
        _competitionPropertiesCache = competitionPropertiesCache;
        // Both visitors keep a reference to this generator and call back into it for modes and
        // additional names.
        _printLongName = new PrintLongName(this);
        _printShortName = new PrintShortName(this);
    }

    /// <summary>
    /// Used without a properties cache, so OlympicNamesMode and AdditionalLanguageMode report false
    /// on an instance made here.
    /// </summary>
    public PrintNamesGenerator(bool generateOnly)
    {
        GeneratedOnly = generateOnly;
        _printLongName = new PrintLongName(this);
        _printShortName = new PrintShortName(this);
    }

    public string GetNameAdditionalLanguageFrom(Person person)
    {
        // Joins the second-language last and first names with one space; if both are null, the
        // result is a single space.
        return person.LastName2 + " " + person.FirstName2;
    }

    public string GetNameLongFrom(Competitor competitor)
    {
        // A null competitor gives an empty string; otherwise Accept dispatches to the Visit
        // overload for the competitor's runtime type.
        return competitor?.Accept(_printLongName) ?? string.Empty;
    }

    public string GetNameLongFrom(Person person) => _printLongName.GetPersonLongName(person);


    public List<OutputName> GetNamesFrom(Person person)
    {
        // The list always has two entries: the short name first, then the long name.
        return new List<OutputName>
        {
            new()
            {
                Content = GetNameShortFrom(person),
                OutputType = OutputNamesType.ShortName
            },
            new()
            {
                Content = GetNameLongFrom(person),
                OutputType = OutputNamesType.LongName
            }
        };
    }

    public List<OutputName> GetNamesFrom(Competitor competitor)
    {
        return new List<OutputName>
        {
            new()
            {
                Content = GetNameShortFrom(competitor),
                OutputType = OutputNamesType.ShortName
            },
            new()
            {
                Content = GetNameLongFrom(competitor),
                OutputType = OutputNamesType.LongName
            }
        };
    }

    public string GetNameShortFrom(Competitor competitor)
    {
        return competitor?.Accept(_printShortName) ?? string.Empty;
    }

    public string GetNameShortFrom(Person person) => _printShortName.GetPersonShortName(person);

    /// <returns>true if multiSport, false if not</returns>
    public bool OlympicNamesMode()
    {
        return _competitionPropertiesCache != null && _competitionPropertiesCache.IsMultiSportMode;
    }

    public INamesGenerator WithTruncation()
    {
        // Mutates and returns this same instance, so the flag also applies to every other holder
        // of this generator.
        EnableTruncation = true;
        return this;
    }

    public bool AdditionalLanguageMode()
    {
        // Any setting other than English counts as an additional language being active.
        return _competitionPropertiesCache != null && _competitionPropertiesCache.AdditionalLanguage != AdditionalLanguage.English;
    }
    /// <summary>
    /// Looks up the stored name under GetType().Name, which is "PrintNamesGenerator" for an
    /// instance of this class. A missing key yields a new record with all three names empty, which
    /// PrintShortName treats as having no stored short name.
    /// </summary>
    public AdditionalNamePerson GetAdditionalName(Person person)
    {
        return person.AdditionalNames.ContainsKey(GetType().Name)
            ? person.AdditionalNames[GetType().Name]
            : new AdditionalNamePerson
            {
                LongName = string.Empty,
                MediumName = string.Empty, 
                ShortName = string.Empty
            };
    }

    public AdditionalName GetAdditionalName(Couple couple)
    {
        // Same lookup as the Person overload, keyed by the type name, with an all-empty
        // AdditionalName as the fallback.
        return couple.AdditionalNames.ContainsKey(GetType().Name)
            ? couple.AdditionalNames[GetType().Name]
            : new AdditionalName
            {
                LongName = string.Empty,
                MediumName = string.Empty,
                ShortName = string.Empty
            };
    }

    public AdditionalName GetAdditionalName(Team team)
    {
        return team.AdditionalNames.ContainsKey(GetType().Name)
            ? team.AdditionalNames[GetType().Name]
            : new AdditionalName()
            {
                LongName = string.Empty,
                MediumName = string.Empty,
                ShortName = string.Empty
            };
    }

    public AdditionalName GetAdditionalName(SynchronizedTeam synchronizedTeam)
    {
        return synchronizedTeam.AdditionalNames.ContainsKey(GetType().Name)
            ? synchronizedTeam.AdditionalNames[GetType().Name]
            : new AdditionalName
            {
                LongName = string.Empty,
                MediumName = string.Empty,
                ShortName = string.Empty
            };
    }
}
