/*
 * Names twist lifts from an optional leading rotation digit, "Tw", an optional level and any
 * trailing error marks. The long name is the rotation name from IRotationNames, "Twist Lift", the
 * level, and the error text from IErrorNames for everything after the level. The scoring name
 * keeps only the rotation name and "Twist Lift".
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Settings.Exporter;

namespace MelbeVex.Settings.Helpers;

public class TwistLiftNameCreator : ILongSinglesPairsIceDanceNameCreator, IScoringNameGenerator
{
    private const int ERRORS = 3;
    private const int GROUP = 1;
    private const int LEVEL = 2;

    private readonly IErrorNames _errorNames;
    private readonly IRotationNames _rotationNames;
    /// <summary>
    /// The pattern is not anchored; the lookbehind rejects a "Tw" directly after C, h or S, and
    /// group 3 takes all remaining characters.
    /// </summary>
    private readonly Regex _liftMatch = new Regex(@"(\d)?(?<![ChS])Tw([1234B])?(.+)?");

    public TwistLiftNameCreator(IRotationNames rotationNames, IErrorNames errorNames)
    {
        _rotationNames = rotationNames;
        _errorNames = errorNames;
    }

    public string CreateLongName(string abbreviation, ElementGroup elementGroup)
    {
        var name = new StringBuilder();
        var match = _liftMatch.Match(abbreviation);

        if (!match.Success)
        {
            return string.Empty;
        }

        if (match.Groups[GROUP].Success)
        {
            name.Append(_rotationNames.CreateRotationName(match.Groups[GROUP].Value));
        }

        name.Append("Twist Lift");
        name.Append(match.Groups[LEVEL].Success ? " " + match.Groups[LEVEL].Value : string.Empty);

        if (!match.Groups[ERRORS].Success)
        {
            return name.ToString();
        }

        // For "3Tw4<", group 3 is "<", so the result is the rotation name for "3", then "Twist
        // Lift 4", a space and the error text for "<".
        var errorList = _errorNames.GetErrorText(match.Groups[ERRORS].Value);
        name.Append($" {errorList}");

        return name.ToString();
    }

    public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
    {
        var name = new StringBuilder();
        var match = _liftMatch.Match(abbreviation);

        if (!match.Success)
        {
            return string.Empty;
        }

        if (match.Groups[GROUP].Success)
        {
            name.Append(_rotationNames.CreateRotationName(match.Groups[GROUP].Value));
        }

        name.Append("Twist Lift");

        return name.ToString();
    }
}
