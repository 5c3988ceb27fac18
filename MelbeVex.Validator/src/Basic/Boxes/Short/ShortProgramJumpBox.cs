/*
 * Validates jumps for a short program. Each unit goes through the max-jump check from the base
 * class. It must then satisfy one of the kept Or or JumpCombination rules. Every jump it contains
 * is remembered, so later units that name it again are refused or marked. A combination or
 * sequence that fails the max-jump check is not dropped: its elements are rewritten with '*' marks
 * and the unit is still accepted. The performed-jump list lives as long as the instance, so units
 * must be validated in program order.
 */
using System;
using System.Linq;
using System.Text;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes.Short;

public class ShortProgramJumpBox : JumpBox, IShortJumpBoxValidator
{
    private readonly CheckTypeJumpBox _checkTypeJumpBox;
    /// <summary>
    /// Jump names without error marks or invalid signs. MarkAsJumped fills this list, and it is
    /// read both to refuse an exact repeat of a whole unit and to star single elements met again.
    /// </summary>
    private readonly System.Collections.Generic.IList<string> _performedJumps;

    public ShortProgramJumpBox(System.Collections.Generic.IEnumerable<IJumpRepetitionRule> jumpRepetitionRules,
        CheckTypeJumpBox checkTypeJumpBox = CheckTypeJumpBox.None, params IJumpSpecialValidationRule[] jumpSpecialRules)
        : base(jumpRepetitionRules, checkTypeJumpBox)
    {
        _performedJumps = new System.Collections.Generic.List<string>();
        _checkTypeJumpBox = checkTypeJumpBox;
        // Only Or and JumpCombination rules are kept; any other special rule passed in is dropped
        // and never takes part in ValidateBox.
        SpecialValidationRules = new System.Collections.Generic.List<ISpecialValidationRule>(jumpSpecialRules.ToList()
            .FindAll(static rule => rule is Or or JumpCombination));
    }

    protected override bool ValidateBox(Unit unit)
    {
        var isCombinationOrSequence = unit.ElementName.IsJumpCombination() || unit.ElementName.IsJumpSequence();

        if (!CheckMaxJumpRules(unit))
        {
            // When the max-jump check fails, a solo jump is refused. A combination or sequence is
            // rewritten by CheckCombinationSoloJump and accepted, because that method always
            // returns true.
            return isCombinationOrSequence && CheckCombinationSoloJump(unit);
        }

        var elementNames = unit.ElementName.Split('+');
        var sb = new StringBuilder();
        foreach (var elem in elementNames)
        {
            sb.Append(NameFinder.RemoveErrorMarks(elem));
            sb.Append('+');
        }

        // The loop leaves a trailing '+', which is trimmed, so two elements A and B give "A+B".
        // Stripping error marks lets a repeat be recognised whether or not it was marked before.
        var checkJump = sb.ToString().TrimEnd('+');

        // True once every kept special rule reports IsValidated. With no kept rules both counts
        // are zero, so this is true and every unit that passes the max-jump check is refused
        // below.
        var allCombinationSpecialRulesAlreadyApplied =
            SpecialValidationRules.Count(static specialValidationRule => specialValidationRule.IsValidated) ==
            SpecialValidationRules.Count;

        if (_performedJumps.Contains(checkJump) | allCombinationSpecialRulesAlreadyApplied)
        {
            return false;
        }

        // A unit that fits no special rule is still recorded as jumped before it is refused, so
        // its elements count as performed for later units.
        if (!SpecialValidationRules.Any(rule => rule.Validate(unit)))
        {
            MarkAsJumped(checkJump, isCombinationOrSequence);
            return false;
        }

        // Under EulerNotBeCounted, a unit containing an Euler is refused without being recorded,
        // so its jumps stay available.
        if (_checkTypeJumpBox.HasFlag(CheckTypeJumpBox.EulerNotBeCounted) && unit.ElementName.HasEuler())
        {
            return false;
        }

        // Stars must be set before MarkAsJumped. In the reverse order, the unit's own jumps could
        // already be in the list and its elements would be starred against themselves.
        ComboJumpsAlreadyPerformed(unit);
        MarkAsJumped(checkJump, isCombinationOrSequence);

        return true;
    }

    /// <summary>
    /// Tests each element as a solo unit against the max-jump and special rules and rewrites the
    /// name; always returns true.
    /// </summary>
    private bool CheckCombinationSoloJump(Unit unit)
    {
        var hasBeenACombo = false;

        var elementNames = unit.ElementName.Split('+');
        var sb = new StringBuilder();
        foreach (var elem in elementNames)
        {
            var elementUnit = new Unit { ElementName = elem };
            var maxSoloJumpRuleIsValid = CheckMaxJumpRules(elementUnit);
            var singleJumpElementIsValid = SpecialValidationRules.Any(rule => rule.Validate(elementUnit));

            sb.Append(elem);
            // An element gets '*' if it fails either solo check or is not the first element,
            // unless it is a repetition, sequence or combination flag. For "A+B" with A valid the
            // result is "A+B*"; if A fails, it is "A*+B*".
            if (((!singleJumpElementIsValid || !maxSoloJumpRuleIsValid) | hasBeenACombo) &&
                !elem.IsRepetitionFlag() &&
                !elem.IsSequenceFlag() &&
                !elem.IsCombinationFlag())
            {
                sb.Append('*');
            }

            sb.Append('+');

            hasBeenACombo = true;
        }

        unit.ElementName = sb.ToString().TrimEnd('+');

        return true;
    }

    private void ComboJumpsAlreadyPerformed(Unit unit)
    {
        var elementNames = unit.ElementName.Split('+');
        var sb = new StringBuilder();
        foreach (var elem in elementNames)
        {
            sb.Append(elem);

            var elemWithoutPossibleErrorMarks = NameFinder.RemoveErrorMarks(elem);
            if (_performedJumps.Contains(elemWithoutPossibleErrorMarks))
            {
                sb.Append('*');
            }

            sb.Append('+');
        }

        unit.ElementName = sb.ToString().TrimEnd('+');
    }

    private void MarkAsJumped(string elementName, bool isComboOrSequence)
    {
        var elementNames = elementName.Split('+');

        // With no repetition rules every element is recorded. Otherwise an element is recorded
        // only when CheckRepetitionRules does not validate it, so a jump that a repetition rule
        // accepts is not blocked by this list later.
        var hasCurrentJumpRepetitionRules = JumpRepetitionRules.Count > 0;

        foreach (var elem in elementNames)
        {
            if (hasCurrentJumpRepetitionRules)
            {
                var currentElementName = NameFinder.RemoveErrorMarks(elem);
                currentElementName = currentElementName.RemoveInvalidSigns();

                var (isValidated, _) = CheckRepetitionRules(currentElementName, isComboOrSequence);
                if (!isValidated)
                {
                    _performedJumps.Add(elem.RemoveInvalidSigns());
                }
            }
            else
            {
                _performedJumps.Add(elem.RemoveInvalidSigns());
            }
        }
    }
}
