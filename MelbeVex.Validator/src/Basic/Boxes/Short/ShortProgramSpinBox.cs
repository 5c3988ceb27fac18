/*
 * Validates spins for a short program. Each call records the element and refuses it once more
 * spins have arrived than there are kept Spin rules. Otherwise it checks the rules over all spins
 * so far, checks the spin's abbreviation against earlier ones, and checks the fly and
 * change-of-foot requirements given how many spins remain. Apart from the over-count case, each
 * call adds one flag to ElementInvalid. NameFinder must be set before the first call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes.Short;

public class ShortProgramSpinBox : SpinBox, IShortSpinBoxValidator
{
    private readonly IList<string> _alreadyPerformed;
    private readonly IList<string> _repetitions;

    public INameFinder NameFinder { get; set; }

    public ShortProgramSpinBox(params ISpinSpecialValidationRule[] specialValidationRules)
    {
        // Only Spin rules are kept; their count caps how many spins this box accepts.
        SpinRules = new List<ISpinSpecialValidationRule>(specialValidationRules).FindAll(rule => rule is Spin);
        _repetitions = new List<string>();
        _alreadyPerformed = new List<string>();
    }

    protected override bool ValidateBox(Unit unit)
    {
        var ruleCount = SpinRules.Count;

        _alreadyPerformed.Add(unit.ElementName);
        var count = _alreadyPerformed.Count;
        // The name is added before counting. With three rules, the fourth call gives count 4 and
        // is refused without an ElementInvalid entry.
        if (count > ruleCount)
        {
            return false;
        }

        var spinsAreValidated = CheckSpinRules(_alreadyPerformed);

        var spinAbbreviation = GetSpinAbbreviation(unit);
        if (string.IsNullOrEmpty(spinAbbreviation))
        {
            ElementInvalid.Add(!spinsAreValidated);
            return spinsAreValidated;
        }

        // A repeated abbreviation is refused before it is recorded again, so _repetitions holds
        // each abbreviation once.
        if (_repetitions.Contains(spinAbbreviation))
        {
            ElementInvalid.Add(true);
            return false;
        }

        _repetitions.Add(spinAbbreviation);

        // With three rules, the first spin leaves 2 and the third leaves 0.
        var remainingSpins = ruleCount - count;
        var isValid = CheckRequiredFly(spinAbbreviation, remainingSpins) &&
               CheckRequiredChangeOfFoot(spinAbbreviation, remainingSpins) && spinsAreValidated;
        ElementInvalid.Add(!isValid);
        return isValid;
    }

    private string GetSpinAbbreviation(Unit unit)
    {
        var elementName = NameFinder.RemoveErrorMarks(unit.ElementName);
        elementName = NameFinder.GetNameWithoutLevel(elementName);

        // An index of 0 or -1 leaves nothing before "Sp" to take a letter from, so an empty
        // abbreviation is returned.
        var index = elementName.IndexOf("Sp", System.StringComparison.Ordinal);
        if (index <= 0)
        {
            return string.Empty;
        }

        if (elementName.Substring(0, index).EndsWith("Co", System.StringComparison.Ordinal))
        {
            return "CoSp";
        }

        // For a name like "XYSp" the capital 'Y' gives "YSp". If the character before "Sp" is not
        // a capital A to Z, the whole level-free name is returned.
        var identifierSpin = elementName.Substring(index - 1, 1);
        if (Regex.IsMatch(identifierSpin, "[A-Z]"))
        {
            return identifierSpin + "Sp";
        }

        return elementName;
    }
}
