/*
 * Names synchronized block and line elements from an optional run of A or P, a required B or L,
 * and an optional level 1 to 4 or B. The long name is group, type, "Element" and level; the
 * scoring name is group and type only. One dictionary serves both lookups because the group
 * letters and type letters never overlap.
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers.SynchronizedSkating;

public class BlockLineNameCreator : ILongSynchronizedNameCreator, IScoringNameGenerator
{
    private const int GROUP = 1;
    private const int LEVEL = 3;
    private const int TYPE = 2;

    /// <summary>
    /// The pattern is anchored only at the start, so trailing text after the level is ignored;
    /// "PB3x" still matches.
    /// </summary>
    private readonly Regex _blockFinder = new Regex(@"^([AP]*)?([BL])([1234B])?");

    private readonly Dictionary<string, string> _names = new Dictionary<string, string>
    {
        { "P", "Pivoting" },
        { "A", "Artistic" },
        { "B", "Block" },
        { "L", "Line" }
    };

    public string CreateLongName(string abbreviation, ElementGroup elementGroup)
    {
        var name = new StringBuilder();
        var match = _blockFinder.Match(abbreviation);
        if (!match.Success)
        {
            return string.Empty;
        }

        var group = GetGroup(match);
        name.Append(group);

        var type = GetType(match);
        name.Append(type);
        name.Append("Element");
        name.Append(match.Groups[LEVEL].Success ? " " + match.Groups[LEVEL].Value : string.Empty);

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

        var group = GetGroup(match);
        name.Append(group);

        // TrimEnd drops the space GetType adds, so "PB3" scores as "Pivoting Block".
        var type = GetType(match).TrimEnd();
        name.Append(type);

        return name.ToString();
    }

    private string GetGroup(Match match)
    {
        var key = match.Groups[GROUP].Value;
        if (!_names.ContainsKey(key))
        {
            // Any group other than exactly "A" or "P", including none or "AP", falls back to
            // "Linear ", so "L2" becomes "Linear Line Element 2".
            return "Linear ";
        }

        return _names[key] + " ";
    }

    private string GetType(Match match)
    {
        var key = match.Groups[TYPE].Value;
        if (!_names.ContainsKey(key))
        {
            return string.Empty;
        }

        return _names[key] + " ";
    }
}
