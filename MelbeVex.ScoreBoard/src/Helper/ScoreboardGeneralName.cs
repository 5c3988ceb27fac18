/*
 * Builds the text a scoreboard shows for a competitor at the long, medium or short length held by
 * the base class. The Visit methods pass each kind of competitor to its own helper. Every helper
 * first looks for a stored name keyed by the generator's runtime type name. If GeneratedOnly is
 * set or the stored name is null or empty, it falls back: people and couples get a name built from
 * a format code and a length taken from the generator's length cache, while teams get their plain
 * name. The generator and output type are read on each call, and this class keeps no fields of its
 * own.
 */
using System;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using ServiceContracts.Names;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.ScoreBoard.Helper;

/// <summary>
/// Implementing the visitor lets a caller pass any competitor and get a string back without
/// checking its concrete type.
/// </summary>
public class ScoreboardGeneralName : AScoreboardName, ICompetitorVisitor<string>
{
    /// <summary>
    /// Both arguments go straight to the base class, which exposes them as ScoreboardNamesGenerator
    /// and OutputNamesType to every method below.
    /// </summary>
    public ScoreboardGeneralName(ScoreboardNamesGenerator scoreboardNamesGenerator, OutputNamesType outputNamesType)
        : base(scoreboardNamesGenerator, outputNamesType)
    {
    }

    #region Implementation of ICompetitorVisitor<out string>

    /// <summary>
    /// A single is named by its Person, so the stored-name lookup reads the person's
    /// AdditionalNames, not the competitor's.
    /// </summary>
    public string Visit(Single single)
    {
        return GetPersonName(single.Person);
    }

    /// <summary>
    /// Couples use their own AdditionalNames entry first and fall back to a name generated for both
    /// partners.
    /// </summary>
    public string Visit(Couple couple)
    {
        return GetCoupleName(couple);
    }

    /// <summary>
    /// Teams never get a generated name, only a stored one or their plain name.
    /// </summary>
    public string Visit(Team team)
    {
        return GetTeamName(team);
    }

    public string Visit(SynchronizedTeam synchronizedTeam)
    {
        return GetSynchronizedTeamName(synchronizedTeam);
    }
    #endregion

    /// <summary>
    /// A stored name for this generator type and length takes precedence. Generated names are used
    /// when GeneratedOnly is set or the stored name is empty.
    /// </summary>
    public string GetPersonName(Person person)
    {
        // Staying null means nothing was stored, which sends control into the fallback below.
        string result = null;
        // GetType().Name is the concrete type's simple name, so a derived generator looks under
        // its own class name and not its base's.
        if (person.AdditionalNames.ContainsKey(ScoreboardNamesGenerator.GetType().Name))
        {
            // An OutputNamesType outside the three known values throws here, even when a stored
            // entry exists.
            switch (OutputNamesType)
            {
                case OutputNamesType.LongName:
                    result = person.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].LongName;
                    break;
                case OutputNamesType.MediumName:
                    result = person.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].MediumName;
                    break;
                case OutputNamesType.ShortName:
                    result = person.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].ShortName;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        // With GeneratedOnly set, stored names are read but then discarded, and an empty stored
        // string is treated the same as a missing one.
        if (ScoreboardNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(result))
        {
            if (ScoreboardNamesGenerator.AdditionalLanguageMode())
            {
                // In additional-language mode the full last and first name are returned, with no
                // length limit and no truncation marker.
                return person.LastName + " " + person.FirstName;
            }
            
            // The lengths are fetched from the cache on every fallback call, so no length is held
            // between calls.
            var lengthCacheDto = ScoreboardNamesGenerator.LengthCache.GetLengthScoreboardNames();

            switch (OutputNamesType)
            {
                case OutputNamesType.LongName:
                    // The letter order of the code depends on Olympic mode. When the full name
                    // fits, the "NvL" or "vNL" code is used; otherwise the first name is shortened
                    // with "V.". Example: with a long length of 25, "Anna Smith" (10 characters)
                    // passes the check.
                    if (CheckShortingRule(person, lengthCacheDto.LongLength))
                    {
                        // For example, with Olympic mode on and a LongLength of 25, the code
                        // passed is "NvL25"; with it off, the code is "vNL25".
                        result = ScoreboardNamesGenerator.OlympicNamesMode()
                            ? GenerateName(person, "NvL" + lengthCacheDto.LongLength)
                            : GenerateName(person, "vNL" + lengthCacheDto.LongLength);
                    }
                    else
                    {
                        result = ScoreboardNamesGenerator.OlympicNamesMode()
                            ? GenerateName(person, "NV.L" + lengthCacheDto.LongLength)
                            : GenerateName(person, "V.NL" + lengthCacheDto.LongLength);
                    }

                    // "*" marks a name the analyzer truncated, and is added only when truncation
                    // marking is enabled.
                    if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                    {
                        return result + "*";
                    }

                    break;
                case OutputNamesType.MediumName:
                    // Medium and short names always use the "NV.L" form, whether or not the full
                    // name would fit, and ignore Olympic mode. For example, a MediumLength of 15
                    // gives "NV.L15".
                    result = GenerateName(person, "NV.L" + lengthCacheDto.MediumLength);

                    if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                    {
                        return result + "*";
                    }

                    break;
                case OutputNamesType.ShortName:
                    // This is the same format as the medium name, differing only in the length
                    // suffix taken from ShortLength.
                    result = GenerateName(person, "NV.L" + lengthCacheDto.ShortLength);

                    if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                    {
                        return result + "*";
                    }

                    break;
                default:
                    // This is reached only for an unknown OutputNamesType, and only when the
                    // stored lookup above did not already throw because no entry existed.
                    throw new ArgumentOutOfRangeException();
            }
        }

        // The result is either the stored name, when one was found and GeneratedOnly is off, or a
        // generated name without the "*" marker.
        return result;
    }

    private static bool CheckShortingRule(Person person, int length)
    {
        // The comparison is strict, so a name exactly as long as the limit counts as not fitting.
        return ((person.FirstName + " " + person.LastName).Length < length);
    }

    /// <summary>
    /// The lookup and GeneratedOnly rule match GetPersonName, applied to the couple's own
    /// AdditionalNames rather than to either partner's.
    /// </summary>
    private string GetCoupleName(Couple couple)
    {
        string result = null;
        if (couple.AdditionalNames.ContainsKey(ScoreboardNamesGenerator.GetType().Name))
        {
            switch (OutputNamesType)
            {
                case OutputNamesType.LongName:
                    result = couple.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].LongName;
                    break;
                case OutputNamesType.MediumName:
                    result = couple.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].MediumName;
                    break;
                case OutputNamesType.ShortName:
                    result = couple.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].ShortName;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        if (ScoreboardNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(result))
        {
            if (ScoreboardNamesGenerator.AdditionalLanguageMode())
            {
                // Each partner goes through GetPersonName, so stored per-person names apply here
                // as well.
                return GetPersonName(couple.Lady)+ " / "+GetPersonName(couple.Man);
            }
            
            // This is read only after the additional-language check, so that mode never touches
            // the length cache.
            var lengthCacheDto = ScoreboardNamesGenerator.LengthCache.GetLengthScoreboardNames();
            
            switch (OutputNamesType)
            {
                case OutputNamesType.LongName:
                    // Long couple names always use "NvL", whatever Olympic mode is set.
                    result = GenerateName(couple, "NvL" + lengthCacheDto.LongLength);

                    if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                    {
                        return result + "*";
                    }

                    break;
                case OutputNamesType.MediumName:
                    // Medium and short couple names use the same "NV.L" code as people, with the
                    // matching length appended.
                    result = GenerateName(couple, "NV.L" + lengthCacheDto.MediumLength);

                    if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                    {
                        return result + "*";
                    }

                    break;
                case OutputNamesType.ShortName:
                    result = GenerateName(couple, "NV.L" + lengthCacheDto.ShortLength);

                    if (ScoreboardNamesGenerator.EnableTruncation && AddTruncationFlag)
                    {
                        // Generates the name a second time. It returns the same text as the result
                        // above, plus "*".
                        return GenerateName(couple, "NV.L" + lengthCacheDto.ShortLength) + "*";
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        return result;
    }

    /// <summary>
    /// The parameter is typed as Competitor, so only the members shared by all competitors,
    /// AdditionalNames and GetName, are used.
    /// </summary>
    private string GetSynchronizedTeamName(Competitor synchronizedTeam)
    {
        string result = null;
        if (synchronizedTeam.AdditionalNames.ContainsKey(ScoreboardNamesGenerator.GetType().Name))
        {
            switch (OutputNamesType)
            {
                case OutputNamesType.LongName:
                    result = synchronizedTeam.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].LongName;
                    break;
                case OutputNamesType.MediumName:
                    result = synchronizedTeam.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].MediumName;
                    break;
                case OutputNamesType.ShortName:
                    result = synchronizedTeam.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].ShortName;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        // Teams have no generated form; the fallback is the competitor's plain name, with no
        // length limit.
        if (ScoreboardNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(result))
        {
            // With GeneratedOnly set, this replaces any stored name, so a team then always shows
            // GetName().
            result = synchronizedTeam.GetName();
        }

        return result;
    }

    /// <summary>
    /// This has the same lookup and fallback as GetSynchronizedTeamName, with one branch for each
    /// of the three name lengths.
    /// </summary>
    private string GetTeamName(Competitor team)
    {
        string result = null;
        if (team.AdditionalNames.ContainsKey(ScoreboardNamesGenerator.GetType().Name))
        {
            switch (OutputNamesType)
            {
                case OutputNamesType.LongName:
                    result = team.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].LongName;
                    break;
                case OutputNamesType.MediumName:
                    result = team.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].MediumName;
                    break;
                case OutputNamesType.ShortName:
                    result = team.AdditionalNames[ScoreboardNamesGenerator.GetType().Name].ShortName;
                    break;
                default:
                    // As in the other helpers, an unknown length type throws only when the team
                    // has a stored entry; otherwise the fallback below returns GetName().
                    throw new ArgumentOutOfRangeException();
            }
        }

        if (ScoreboardNamesGenerator.GeneratedOnly || string.IsNullOrEmpty(result))
        {
            // GetName() gets no length suffix or truncation marker, so its text is returned as it
            // stands.
            result = team.GetName();
        }

        return result;
    }
}
