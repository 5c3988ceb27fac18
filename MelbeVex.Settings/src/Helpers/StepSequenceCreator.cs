/*
 * Builds long and short display names for step sequence abbreviations by matching one regex and
 * mapping its capture groups. The groups are an optional "Nt" prefix, a one- or two-letter type
 * before "St", an optional "Sq", an optional L, M or W, and an optional level. The long name
 * carries type, gender and level; the scoring name carries type and gender but no level.
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers;

public class StepSequenceCreator : ILongSinglesPairsIceDanceNameCreator, IScoringNameGenerator
{
    /// <summary>
    /// These are capture group indices into _stepSequenceMatch; group 3, the optional "Sq", has no
    /// constant and is not read.
    /// </summary>
    private const int LADY_MAN = 4;
    private const int LEVEL = 5;
    private const int NO_TOUCH = 1;
    private const int TYPE = 2;

    /// <summary>
    /// The pattern is not anchored, so it finds the first fitting "St" anywhere in the input; the
    /// lookbehind rejects an "St" directly preceded by "Ch".
    /// </summary>
    private readonly Regex _stepSequenceMatch = new Regex(@"(Nt)?([A-Z][a-zF]?)?(?<!Ch)St(Sq)?([LMW])?([1234B])?");

    public string CreateLongName(string abbreviation, ElementGroup elementGroup)
    {
        var name = new StringBuilder();
        var match = _stepSequenceMatch.Match(abbreviation);

        if (!match.Success)
        {
            return string.Empty;
        }

        if (string.Equals(abbreviation, "St"))
        {
            return "Steps";
        }

        if (match.Groups[NO_TOUCH].Success)
        {
            name.Append("Not Touching ");
        }

        var spinType = GetSpinType(match);
        name.Append(spinType);
        // A type text that already contains "Step Seq" keeps "Step Sequence" from being appended.
        // For example, "DiStSq3" yields "Diagonal Step Sequence 3", while "PStSq" yields "Pattern
        // Dance Type Step Seq".
        name.Append(spinType.Contains("Step Seq") ? string.Empty : "Step Sequence");
        name.Append(GetLadyMan(match));
        name.Append(match.Groups[LEVEL].Success ? " " + match.Groups[LEVEL].Value : string.Empty);

        return name.ToString();
    }

    public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
    {
        var name = new StringBuilder();
        var match = _stepSequenceMatch.Match(abbreviation);

        if (!match.Success)
        {
            return string.Empty;
        }

        if (string.Equals(abbreviation, "St"))
        {
            return "Steps";
        }

        // Any abbreviation starting with "StSq" returns this fixed text, so its gender and level
        // are dropped.
        if (abbreviation.StartsWith("StSq"))
        {
            return "Step Seq.";
        }

        if (match.Groups[NO_TOUCH].Success)
        {
            name.Append("Not Touching ");
        }

        var spinType = GetSpinType(match);
        switch (match.Groups[TYPE].Value)
        {
            case "P":
                spinType = "Pattern Dance Type Step Seq.";
                name.Append(spinType);
                break;
            case "OF":
                spinType = "One Foot Step Seq.";
                name.Append(spinType);
                break;
            // Other types get the word "Step", so "CiStL2" becomes "Circular Step Lady"; the level
            // is never part of the scoring name.
            default:
                name.Append(spinType);
                name.Append("Step");
                break;
        }

        name.Append(GetLadyMan(match));

        return name.ToString();
    }

    private static string GetLadyMan(Match match)
    {
        switch (match.Groups[LADY_MAN].Value)
        {
            case "L":
                return " Lady";
            case "W":
                return " Woman";
            case "M":
                return " Man";
            default:
                return string.Empty;
        }
    }

    private static string GetSpinType(Match match)
    {
        var value = match.Groups[TYPE].Value;
        switch (value)
        {
            case "Ci":
                return "Circular ";
            case "Di":
                return "Diagonal ";
            case "Mi":
                return "Midline ";
            case "Se":
                return "Serpentine ";
            case "P":
                return "Pattern Dance Type Step Seq";
            case "OF":
                return "One Foot ";
            case "St":
            default:
                return string.Empty;
        }
    }
}
