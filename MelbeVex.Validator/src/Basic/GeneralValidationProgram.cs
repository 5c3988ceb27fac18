/*
 * Validates a segment's units in several passes and returns the same list, with element names
 * edited in place. First, each unit loses its invalid signs and is offered to the box validators.
 * If none accepts it, the unit is marked invalid, and every unit with a name is then annotated
 * through UnitErrorInformation. Later passes apply jump rules limited to the first JumpCount
 * jumps, order rules from SimpleBox validators, and a row rule for pattern-dance abbreviations.
 * UnitErrorInformation must be set before Validate runs, and TypeFinder must be set when extra
 * elements are handled by hand.
 */
namespace MelbeVex.Validator.Basic;

using System.Collections.Generic;
using System.Linq;
using Boxes;
using Boxes.ElementValidation;
using Infrastructure.Common;
using Infrastructure.DomainModel.Competition;
using Infrastructure.DomainModel.Performance;

public class GeneralValidationProgram : ValidationProgram, IValidationProgram
{
    private readonly Category _category;
    private readonly Segment _segment;
    /// <summary>
    /// Copied from JumpBox at the start of each Validate; with no JumpBox it is null, and every
    /// "&gt; 0" test on it is then false.
    /// </summary>
    private int? _jumpCount;

    public GeneralValidationProgram(Segment segment)
        : base(segment)
    {
        _segment = segment;
        _category = _segment.ParentCategory;
    }

    public IDanceLiftBoxValidator? DanceLiftBox { get; set; }

    public IEdgeElementBoxValidator? EdgeElementBox { get; set; }

    public IBoxValidator[]? OtherValidators { get; set; }

    public IJumpBoxValidator? JumpBox { get; set; }

    public ISpinBoxValidator? SpinBox { get; set; }

    public ITypedBoxValidator[]? TypedBoxValidators { get; set; }

    public ITypeFinder? TypeFinder { get; set; }

    public IUnitErrorInformation? UnitErrorInformation { get; set; }

    public IList<Unit> Validate(IList<Unit> units)
    {
        // Only MaxJump rules are kept; they run in a separate pass over the counted jumps rather
        // than per unit.
        var jumpSpecialValidatorRules = JumpBox?.SpecialValidationRules.ToList().FindAll(rule => rule is MaxJump)
                                        ?? [];
        var jumpSpecialValidators = new List<ISpecialValidationRule>(jumpSpecialValidatorRules);

        bool hadFirstAxelCheck = false;
        _jumpCount = JumpBox?.JumpCount;

        int? jumpCount = _jumpCount;
        foreach (var unit in units)
        {
            if (unit.ElementName.IsJumpElement())
            {
                // Any of the first JumpCount jumps can set the flag, and once true it stays true;
                // only the part of the name before the first '+' is checked.
                if (hadFirstAxelCheck == false && jumpCount > 0)
                    hadFirstAxelCheck = unit.CheckFirstElementIsAxelJump();
                jumpCount--;
            }

            unit.RemoveInvalidSigns();

            // A unit whose name is empty after removing signs is skipped and keeps its existing
            // Deduction.
            if (string.IsNullOrEmpty(unit.ElementName))
                continue;

            // Reset so each run adds at most one deduction per unit through
            // CountElementByVerifyDeduction.
            unit.Deduction = 0;
            BoxesValidatedWith(unit);
            UnitErrorInformation!.SetUnitInfo(unit, _category);
        }

        //If the first Element is not an Axel, then mark as invalid (checked only with a jump count)
        for (int i = units.Count - 1; i >= 0 && _jumpCount > 0; i--)
        {
            var unit = units[i];
            // Walking backwards, only the last jump that is not already invalid is marked, and
            // only when no counted jump passed the Axel check.
            if (unit.ElementName.IsJumpElement() && !(unit.IsInvalid | hadFirstAxelCheck))
            {
                unit.MarkAsInvalid();
                break;
            }
        }

        // Restarted so the MaxJump rules see only the first JumpCount jumps, in order.
        jumpCount = _jumpCount;
        foreach (var unit in units)
        {
            if (unit.ElementName.IsJumpElement()
                && jumpCount > 0)
                foreach (var rule in jumpSpecialValidators)
                    rule.Validate(unit);

            if (unit.ElementName.IsJumpElement())
                jumpCount--;
        }

        // All returns true for an empty list, so with no MaxJump rules the restoring loop below
        // still runs.
        var allMaxJumpValidated = jumpSpecialValidators.All(rule => rule.IsValidated);

        //Another distinct jump is valid, then remove invalid signs.
        for (int i = units.Count - 1; i >= 0 && allMaxJumpValidated; i--)
        {
            var unit = units[i];
            if (!unit.ElementName.IsJumpElement() || !unit.IsInvalid)
                continue;

            // The last invalid jump has its marks cleared from ElementName, Info and Info1; the
            // break restores at most one jump.
            unit.RemoveInvalidSigns();
            unit.Info = unit.Info.RemoveInvalidSigns();
            unit.Info1 = unit.Info1.RemoveInvalidSigns();
            break;
        }

        var allSimpleBoxes = OtherValidators?.ToList()
                                 .FindAll(validator => validator is SimpleBox)
                                 .Cast<SimpleBox>() ??
                             [];

        foreach (var simpleBox in new List<SimpleBox>(allSimpleBoxes).Where(
                     box => box.CheckType == CheckTypeBox.Order ||
                            box.CheckType == CheckTypeBox.OrderImmediately))
        {
            var placeCounted = new List<int>();
            for (var i = 0; i < simpleBox.UsedRules.Count; i++) placeCounted.Add(i);
            // UsedRules keys must enumerate as 0, 1, 2 and so on; e.g. keys 0 and 2 fail, and
            // every unit whose name contains any rule value is then marked invalid.
            if (!simpleBox.UsedRules.Keys.SequenceEqual(placeCounted))
            {
                foreach (var unit in units)
                    foreach (var ruleValue in simpleBox.UsedRules.Values)
                        if (unit.ElementName.Contains(ruleValue))
                            unit.MarkAsInvalid();
                continue;
            }

            if (simpleBox.CheckType == CheckTypeBox.OrderImmediately)
            {
                // Holds the index of the first unit containing each rule value, in rule order; a
                // value that matches no unit adds nothing, which closes the gap between its
                // neighbours.
                var needOrderPlaceToCheck = new List<int>();
                foreach (var ruleValue in simpleBox.UsedRules.Values)
                    for (var j = 0; j < units.Count; j++)
                        if (units[j].ElementName.Contains(ruleValue))
                        {
                            needOrderPlaceToCheck.Add(j);
                            break;
                        }

                var invalidPlace = new HashSet<int>();
                for (var i = 1; i < needOrderPlaceToCheck.Count; i++)
                {
                    var previousIndex = needOrderPlaceToCheck[i - 1];
                    var currentIndex = needOrderPlaceToCheck[i];
                    // Each place must be the previous one or directly follow it; with places 2
                    // and 5, or 5 and 2, both units are invalid.
                    if (currentIndex - previousIndex is 0 or 1)
                        continue;
                    invalidPlace.Add(previousIndex);
                    invalidPlace.Add(currentIndex);
                }

                // The set keeps a unit shared by two failing pairs from being marked twice.
                foreach (var unit in invalidPlace.Select(index => units[index]))
                    unit.MarkAsInvalid();
            }
        }

        var patternDance = GetPatternDance(_segment.DanceId);
        var abbreviationsPatternDance = patternDance?.Abbreviations.ToList() ?? [];

        if (abbreviationsPatternDance.Any(s => s.IsChoreographic()))
        {
            // Choreographic abbreviations are dropped, so only the remaining abbreviations drive
            // the row check below.
            _ = abbreviationsPatternDance.RemoveAll(s => s.IsChoreographic());
            var invalidPlaces = new List<int>();
            var placesWithSameRule = new List<int>();
            // Units lying between two units that match an abbreviation are marked invalid. For P,
            // X, Y, P, Z, units X and Y are marked, while Z after the last match and any unit
            // before the first match are not.
            var equalElementsInRow = 1;
            for (var i = 0; i < units.Count; i++)
            {
                var unit = units[i];
                var hadSameRule = false;
                if (abbreviationsPatternDance.Any(ruleValue => unit.ElementName.Contains(ruleValue)))
                {
                    if (equalElementsInRow <= 0)
                    {
                        invalidPlaces.AddRange(placesWithSameRule);
                        placesWithSameRule.Clear();
                        equalElementsInRow = 1;
                    }

                    hadSameRule = true;
                    equalElementsInRow--;
                }

                if (hadSameRule == false && equalElementsInRow <= 0)
                    placesWithSameRule.Add(i);
            }

            foreach (var unit in invalidPlaces.Select(index => units[index]))
                unit.MarkAsInvalid();
        }

        return units;
    }

    /// <summary>
    /// Appends the extra-element suffix only when extra elements are handled by hand; a no-value
    /// element first has its invalid signs removed.
    /// </summary>
    private void AddExtraElement(Unit unit)
    {
        if (!CheckForManualExtraElement())
            return;

        if (TypeFinder!.IsNoValueElement(unit.ElementName, _segment))
            unit.ElementName = unit.ElementName.RemoveInvalidSigns();

        unit.ElementName += "+ExEl";
    }

    private void BoxesValidatedWith(Unit unit)
    {
        // Read before validation because, under manual handling, the flag is stripped from the
        // name and restored by AddExtraElement afterwards.
        var hasExtraElementFlag = unit.ElementName.HasExtraElementFlag();

        if (CheckForManualExtraElement())
            unit.RemoveExtraElement();
        else if (hasExtraElementFlag)
        {
            // Without manual handling, a flagged unit is marked invalid without consulting any
            // validator.
            unit.MarkAsInvalid();
            CountElementByVerifyDeduction(unit);
            return;
        }

        // The validators are tried in this order and the first true result skips the rest;
        // PatternDanceBox comes from the base class and also receives the segment.
        if (JumpBox?.Validate(unit) == true
            || SpinBox?.Validate(unit) == true
            || DanceLiftBox?.Validate(unit) == true
            || EdgeElementBox?.Validate(unit) == true
            || PatternDanceBox?.Validate(unit, _segment) == true
            || (TypedBoxValidators?.Any(validator => validator.Validate(unit)) == true)
            || (OtherValidators?.Any(validator => validator.Validate(unit)) == true))
        {
            CountElementByVerifyDeduction(unit);
            if (hasExtraElementFlag)
                AddExtraElement(unit);
            return;
        }

        unit.MarkAsInvalid();
        CountElementByVerifyDeduction(unit);
        if (hasExtraElementFlag)
            AddExtraElement(unit);
    }

    private bool CheckForManualExtraElement()
    {
        // Years after Year2223 handle extra elements by hand and turn off automatic deductions.
        return _segment.ValidationYear > ValidationYear.Year2223;
    }

    /// <summary>
    /// Adds one deduction only under automatic handling, and only for units that allow element
    /// deductions and whose name reads as invalid, e.g. after MarkAsInvalid.
    /// </summary>
    private void CountElementByVerifyDeduction(Unit unit)
    {
        if (CheckForManualExtraElement())
            return;
        if (!unit.ElementDeduction)
            return;
        if (unit.ElementName.IsInvalid())
            unit.Deduction++;
    }
}
