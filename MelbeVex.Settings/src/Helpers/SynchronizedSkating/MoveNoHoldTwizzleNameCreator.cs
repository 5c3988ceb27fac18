/*
 * Names synchronized move, no hold, twizzle and traveling elements from an optional prefix, a
 * required "E", an optional level and an optional one or two "<" marks. The long name is the
 * prefix name, "Element", the level and the downgrade text from IErrorNames. The scoring name is
 * the prefix name alone.
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers.SynchronizedSkating;

public class MoveNoHoldTwizzleNameCreator : ILongSynchronizedNameCreator, IScoringNameGenerator
{
    private const int DOWNGRADE = 4;
    private const int GROUP = 1;
    private const int LEVEL = 3;
    private readonly IErrorNames _errorNames;

    /// <summary>
    /// The prefix group is a bracketed character class, so it captures any run of M, N, H, T, w, r
    /// or "|", and only runs that equal a dictionary key get a name. "NHE2&lt;" gives prefix "NH",
    /// level "2" and downgrade "&lt;".
    /// </summary>
    private readonly Regex _blockFinder = new Regex(@"^([M|NH|T|Tw|Tr]*)?E(([1-9B]{1}[0-9]?)([<]{1,2})?)?");

    private readonly Dictionary<string, string> _names = new Dictionary<string, string>
    {
        { "M", "Move" },
        { "NH", "No Hold" },
        { "T", "Twizzle" },
        { "Tw", "Twizzle" },
        { "Tr", "Traveling" },
    };

    public MoveNoHoldTwizzleNameCreator(IErrorNames errorNames)
    {
        _errorNames = errorNames;
    }

    public string CreateLongName(string abbreviation, ElementGroup elementGroup)
    {
        var name = new StringBuilder();
        var match = _blockFinder.Match(abbreviation);
        if (!match.Success)
        {
            return string.Empty;
        }

        var group = GetGroup(match);
        // The downgrade text is fetched even when no "<" was captured, but it is only appended
        // when that group matched.
        var downGrade = GetDowngrade(match);

        name.Append(group);
        name.Append("Element");
        name.Append(match.Groups[LEVEL].Success ? " " + match.Groups[LEVEL].Value : string.Empty);
        name.Append(match.Groups[DOWNGRADE].Success ? " " + downGrade : string.Empty);

        return name.ToString();
    }

    public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
    {
        var name = new StringBuilder();
        var match = _blockFinder.Match(abbreviation);
        if (!match.Success)
        {
            return string.Empty;
        }

        var group = GetGroup(match).TrimEnd();

        name.Append(group);

        return name.ToString();
    }

    private string GetDowngrade(Match match)
    {
        var downGrade = match.Groups[DOWNGRADE].Value;

        return _errorNames.GetErrorTextSynchronizedSkating(downGrade);
    }

    private string GetGroup(Match match)
    {
        var key = match.Groups[GROUP].Value;
        if (!_names.ContainsKey(key))
        {
            // An unlisted or empty prefix yields no name, so "E3" becomes "Element 3" and scores
            // as an empty string.
            return string.Empty;
        }

        return _names[key] + " ";
    }
}
