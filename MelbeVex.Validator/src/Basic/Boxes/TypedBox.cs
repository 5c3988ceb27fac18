/*
 * Validates one kind of non-jump element, chosen by NonJumpType. IsBoxResponsibleForValidating
 * maps that kind to a test on the element name. ValidateBox applies the base solo rules and the
 * special rules, then stars elements that break the configured RepetitionType. Every '+'-separated
 * element is judged and recorded on its own in the IElementRepetition. Group numbers for
 * CheckGroups accumulate in a field across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes;

public class TypedBox : BoxValidator, ITypedBoxValidator
{
    private readonly TriState _elementDeduction;
    private readonly IElementRepetition _elementRepetition;

    private readonly NonJumpType _noneJumpType;
    private readonly RepetitionType _repetitionType;
    private readonly string _rule;
    /// <summary>
    /// Concatenated group numbers of elements checked under CheckGroups. It is never reset, so it
    /// spans every call on this instance.
    /// </summary>
    private string _groupPerformed = string.Empty;

    public TypedBox(IElementRepetition elementRepetition, NonJumpType noneJumpType, RepetitionType repetitionType,
        TriState elementDeduction, string rule, params IJumpSpecialValidationRule[] jumpSpecialRules)
    {
        _elementRepetition = elementRepetition;
        _noneJumpType = noneJumpType;
        _repetitionType = repetitionType;
        _elementDeduction = elementDeduction;
        _rule = rule;
        SpecialValidationRules = new List<ISpecialValidationRule>(jumpSpecialRules);
    }

    protected override bool IsBoxResponsibleForValidating(Unit unit)
    {
        var result = _noneJumpType switch
        {
            NonJumpType.Throw => IsThrow(unit),
            NonJumpType.Lift => IsLift(unit),
            NonJumpType.TwistLift => IsTwistLift(unit),
            NonJumpType.DeathSpiral => IsDeathSpiral(unit),
            NonJumpType.StepSequence => IsStepSequence(unit),
            NonJumpType.Spin => IsSpin(unit),
            NonJumpType.ChoreographicElement => IsChoreographicElement(unit),
            NonJumpType.Sequence => IsSequence(unit),
            NonJumpType.EdgeElement => IsEdgeElement(unit),
            _ => throw new ArgumentOutOfRangeException()
        };

        return result;
    }

    protected override bool ValidateBox(Unit unit)
    {
        // Set before the checks, so it stays on the unit on every path except the Optional
        // solo-rule failure below.
        unit.ElementDeduction = _elementDeduction == TriState.Yes || _elementDeduction == TriState.Optional;

        if (!CheckMaxSoloRules(unit))
        {
            if (_elementDeduction == TriState.Optional)
            {
                unit.ElementDeduction = false;
            }

            return false;
        }

        UnitMarker.RemoveInvalidSigns(unit);

        // With no special rules, Any returns false and every unit is refused.
        if (!SpecialValidationRules.Any(specialValidationRule => specialValidationRule.Validate(unit)))
        {
            return false;
        }

        InvalidateElementsWhichAreToMuch(unit);
        return true;
    }

    /// <summary>
    /// An empty rule fails every check, so under CheckGroups each element is starred. Otherwise the
    /// group is appended and the running string must be a prefix of one comma-separated pattern.
    /// With rule "12,13", groups 1 then 3 give "1" and "13", both accepted. A further group 2 gives
    /// "132", which matches neither.
    /// </summary>
    private bool CheckGroup(string elementName)
    {
        if (string.IsNullOrEmpty(_rule))
        {
            return false;
        }

        var group = _elementRepetition.GetGroup(elementName);
        _groupPerformed += group.ToString();

        return _rule.Split(',').Any(possibleGroup => possibleGroup.StartsWith(_groupPerformed));
    }

    private void InvalidateElementsWhichAreToMuch(Unit unit)
    {
        var elementNames = unit.ElementName.Split('+');
        var sb = new System.Text.StringBuilder();

        foreach (var elementName in elementNames)
        {
            sb.Append(elementName);

            // Each test runs before Add, so an element is never compared with itself.
            // NotAllFromTheSameGroup stars an element once its group's recorded count reaches
            // SoloRulesCount. CheckGroup runs only under CheckGroups because && short-circuits, so
            // _groupPerformed grows only then. The last clause holds for any RepetitionType: a
            // lift in group 5 without a different nature is starred.
            var alreadyPerformed =
                _repetitionType == RepetitionType.Twice && _elementRepetition.IsRepetition(elementName) ||
                _repetitionType == RepetitionType.DifferentNature &&
                !_elementRepetition.IsDifferentNature(elementName, ElementIn.Solo) ||
                _repetitionType == RepetitionType.NotAllFromTheSameGroup &&
                _elementRepetition.GetGroupCount(elementName, ElementIn.Solo) >= SoloRulesCount ||
                _repetitionType == RepetitionType.CheckGroups && !CheckGroup(elementName) ||
                elementName.IsLift() && _elementRepetition.GetGroup(elementName) == 5 &&
                !_elementRepetition.IsDifferentNature(elementName, ElementIn.Solo);

            _elementRepetition.Add(elementName, ElementIn.Solo);
            if (alreadyPerformed)
            {
                sb.Append('*');
            }

            sb.Append('+');
        }

        unit.ElementName = sb.ToString().TrimEnd('+');
    }

    private static bool IsChoreographicElement(Unit unit)
    {
        return unit.ElementName.IsChoreographic();
    }

    private static bool IsCombination(Unit unit)
    {
        // Key points are removed before the combination test so they cannot affect it.
        return unit.ElementName.RemoveKeyPoints().IsCombination();
    }

    private static bool IsDeathSpiral(Unit unit)
    {
        // A name containing "PFi" also counts as a death spiral; combinations are excluded, as in
        // the other substring tests.
        return (unit.ElementName.Contains("Ds") || unit.ElementName.Contains("PFi")) && !IsCombination(unit);
    }

    private static bool IsEdgeElement(Unit unit)
    {
        return unit.ElementName.IsEdgeElement();
    }

    private static bool IsLift(Unit unit)
    {
        return unit.ElementName.IsLift();
    }

    private static bool IsSequence(Unit unit)
    {
        return unit.ElementName.Contains("Sq") && !unit.ElementName.IsJumpElement() && !IsCombination(unit);
    }

    private static bool IsSpin(Unit unit)
    {
        return unit.ElementName.Contains("Sp") && !IsChoreographicElement(unit) && !IsCombination(unit);
    }

    private static bool IsStepSequence(Unit unit)
    {
        // The upper-cased test excludes any name containing "ch" in any letter case.
        return unit.ElementName.Contains("St") && !unit.ElementName.ToUpper().Contains("CH") && !IsCombination(unit);
    }

    private static bool IsThrow(Unit unit)
    {
        return unit.ElementName.IsThrow();
    }

    private static bool IsTwistLift(Unit unit)
    {
        return unit.ElementName.Contains("Tw") && !IsChoreographicElement(unit) && !IsCombination(unit);
    }
}
