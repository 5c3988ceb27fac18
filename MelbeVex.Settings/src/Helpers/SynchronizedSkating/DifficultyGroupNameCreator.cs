/*
 * Maps synchronized skating difficulty-group abbreviations to names through a fixed,
 * case-sensitive table, and CreateLongName needs an exact key. CreateScoringName first strips
 * error marks and level through NameFinder, looks up the stripped form and appends it in
 * parentheses. The d-series is the exception: its full abbreviation is looked up and returned
 * bare. elementGroup and withoutName do not affect either result.
 */
using System.Text;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers.SynchronizedSkating;

public class DifficultyGroupNameCreator : ILongSynchronizedNameCreator, IScoringNameGenerator
{
    /// <summary>
    /// Levels appear only as explicit keys, so "pi3" resolves but "pi5" does not.
    /// </summary>
    private readonly Dictionary<string, string> _names = new Dictionary<string, string>
    {
        { "s", "Step Sequence" },
        { "sB", "Step Sequence B" },
        { "s1", "Step Sequence 1" },
        { "s2", "Step Sequence 2" },
        { "s3", "Step Sequence 3" },
        { "s4", "Step Sequence 4" },
        { "pi", "Point of Intersection" },
        { "piB", "Point of Intersection B" },
        { "pi1", "Point of Intersection 1" },
        { "pi2", "Point of Intersection 2" },
        { "pi3", "Point of Intersection 3" },
        { "pi4", "Point of Intersection 4" },
        { "fm", "Free Skating Move" },
        { "fmB", "Free Skating Move B" },
        { "fm1", "Free Skating Move 1" },
        { "fm2", "Free Skating Move 2" },
        { "fm3", "Free Skating Move 3" },
        { "fm4", "Free Skating Move 4" },
        { "piv", "Pivoting" },
        { "tr", "Transition" },
        { "cd", "Change of Rotational Direction" },
        { "d1", "DED1" },
        { "d2", "DED2" },
        { "d3", "DED3" },
        { "d4", "DED4" },
    };

    /// <summary>
    /// Set from outside; CreateScoringName dereferences it on every call.
    /// </summary>
    public INameFinder NameFinder { get; set; }

    public string CreateLongName(string abbreviation, ElementGroup elementGroup)
    {
        if (!_names.ContainsKey(abbreviation))
        {
            return string.Empty;
        }

        return _names[abbreviation];
    }

    public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
    {
        var abbreviationWithoutError = NameFinder.GetNameWithoutErrorMarksAndLevel(abbreviation);
        // When stripping leaves just "d", the full abbreviation is looked up instead, since only
        // d1 to d4 are keys; an input like "d2" whose stripped form is "d" yields "DED2" with no
        // suffix.
        var isUsingAbbreviationOnly = string.Equals(abbreviationWithoutError, "d");

        var nameOnly = CreateLongName(isUsingAbbreviationOnly ? abbreviation : abbreviationWithoutError, elementGroup);

        if (string.IsNullOrEmpty(nameOnly))
        {
            return string.Empty;
        }

        var fullDescription = new StringBuilder();
        if (isUsingAbbreviationOnly)
        {
            fullDescription.Append(nameOnly);
        }
        else
        {
            // A stripped form of "fm" gives "Free Skating Move (fm)".
            fullDescription.Append(nameOnly);
            fullDescription.Append(" (");
            fullDescription.Append(abbreviationWithoutError);
            fullDescription.Append(")");
        }

        return fullDescription.ToString();
    }
}
