/*
 * Names synchronized circle and wheel elements from an optional run of A or T, a required C or W
 * and an optional level. The long name is "group type Element level" and the scoring name is
 * "group type".
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers.SynchronizedSkating;

public class CircleWheelNameCreator : ILongSynchronizedNameCreator, IScoringNameGenerator
{
    private const int GROUP = 1;
    private const int LEVEL = 3;
    private const int TYPE = 2;

    /// <summary>
    /// The pattern is anchored at both ends and allows one trailing character that is not "r", so
    /// "C4&lt;" matches but "Cr" and "CrI" do not.
    /// </summary>
    private readonly Regex _circleWheelFinder = new Regex(@"^([AT]*)?([CW])([1234B])?[^r]?$");

    private readonly Dictionary<string, string> _names = new Dictionary<string, string>
    {
        { "T", "Traveling" },
        { "A", "Artistic" },
        { "C", "Circle" },
        { "W", "Wheel" }
    };

    public string CreateLongName(string abbreviation, ElementGroup elementGroup)
    {
        var name = new StringBuilder();
        var match = _circleWheelFinder.Match(abbreviation);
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
        var match = _circleWheelFinder.Match(abbreviation);
        if (!match.Success)
        {
            return string.Empty;
        }

        var group = GetGroup(match);
        name.Append(group);

        // TrimEnd removes GetType's trailing space, so "TW2" scores as "Traveling Wheel".
        var type = GetType(match).TrimEnd();
        name.Append(type);

        return name.ToString();
    }

    private string GetGroup(Match match)
    {
        var key = match.Groups[GROUP].Value;
        if (!_names.TryGetValue(key, out var value))
        {
            // An empty or unlisted group run falls back to "Rotating ", so "C4" becomes "Rotating
            // Circle Element 4", while "TW2" becomes "Traveling Wheel Element 2".
            return "Rotating ";
        }

        return value + " ";
    }

    private string GetType(Match match)
    {
        var key = match.Groups[TYPE].Value;
        if (!_names.TryGetValue(key, out var value))
        {
            return string.Empty;
        }

        return value + " ";
    }
}
