/*
 * Names synchronized skating additional elements from an abbreviation made of a type code, an
 * optional level and an optional one or two "<" downgrade marks. The long name is the type's full
 * name followed by the level and the downgrade text from IErrorNames. The scoring name is just the
 * type name with " Element" removed.
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers.SynchronizedSkating;

public class AdditionalElementNameCreator : ILongSynchronizedNameCreator, IScoringNameGenerator
{
    private const int DOWNGRADE = 4;
    private const int LEVEL = 3;
    private const int TYPE = 1;
    private readonly IErrorNames _errorNames;

    /// <summary>
    /// The pattern is anchored at both ends, so the alternation backtracks: for "CrI2&lt;" the
    /// shorter "Cr" fails on the leftover "I", then "CrI" wins with level "2" and downgrade "&lt;".
    /// Only non-alphanumeric characters may follow.
    /// </summary>
    private readonly Regex _blockFinder = new Regex(@"^(Mi|Cr|CrI|CrL|CrD|Pa|SySp|GL|I|TBC|T|TRANS)(([1-9B][0-9]?)([<]{1,2})?)?[^A-Za-z0-9]*$");

    private readonly Dictionary<string, string> _names = new Dictionary<string, string>
    {
        { "Mi", "Mixed Element" },
        { "Cr", "Creative Element" },
        { "CrI", "Creative Intersection Element" },
        { "CrL", "Creative Lift Element" },
        { "CrD", "Creative Dance Element" },
        { "Pa", "Pair Element" },
        { "SySp", "Synchronized Spin Element" },
        { "GL", "Group Lift Element" },
        { "I", "Intersection Element" },
        { "T", "Transition" },
        { "TRANS", "Transition" },
        { "TBC", "to be clarified" }
    };

    public AdditionalElementNameCreator(IErrorNames errorNames)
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

        var elementType = GetType(match);
        // The downgrade text is looked up even when no "<" was captured, passing an empty string,
        // but it is only appended when that group matched.
        var downGrade = GetDowngrade(match);

        name.Append(elementType);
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

        // Removing " Element" turns "Creative Intersection Element" into "Creative Intersection",
        // while "Transition" and "to be clarified" stay as they are.
        var elementType = GetType(match).Replace(" Element", string.Empty);

        name.Append(elementType);

        return name.ToString();
    }

    private string GetDowngrade(Match match)
    {
        var downGrade = match.Groups[DOWNGRADE].Value;

        return _errorNames.GetErrorTextSynchronizedSkating(downGrade);
    }

    private string GetType(Match match)
    {
        var key = match.Groups[TYPE].Value;

        return !_names.TryGetValue(key, out var name) ? string.Empty : name;
    }
}
