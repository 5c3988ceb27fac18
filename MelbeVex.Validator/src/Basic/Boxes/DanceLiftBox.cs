/*
 * Validates dance lifts, single or joined with '+', and marks each repeated part by appending '*'
 * to it in the unit's name. A unit belongs here only if every part matches the lift pattern and
 * none is choreographic. ValidateBox first checks every part against the solo budget and the
 * special rules, rejecting the whole unit at the first failure. Only after all parts pass does it
 * run each part through the repetition check, record it in the shared IElementRepetition and
 * rebuild the name.
 */
namespace MelbeVex.Validator.Basic.Boxes
{
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using ElementValidation;
    using Infrastructure.DomainModel.Performance;

    public class DanceLiftBox : BoxValidator, IDanceLiftBoxValidator
    {
        private readonly bool _checkCombinationLift;
        private readonly IElementRepetition _elementRepetition;

        public DanceLiftBox(IElementRepetition elementRepetition, bool checkCombinationLift, params IDanceLiftSpecialValidationRule[] danceLiftSpecialRules)
        {
            _elementRepetition = elementRepetition;
            _checkCombinationLift = checkCombinationLift;
            // Copied into a new list and assigned through the property, so the rule budgets are
            // computed.
            SpecialValidationRules = new System.Collections.Generic.List<ISpecialValidationRule>(danceLiftSpecialRules);
        }

        public DanceLiftBox(IElementRepetition elementRepetition)
        {
            _elementRepetition = elementRepetition;
            _checkCombinationLift = false;
            // With no rules, CheckMaxSoloRules finds no Or rules and starts from a zero budget, so
            // it returns false and ValidateBox rejects the unit.
            SpecialValidationRules = new System.Collections.Generic.List<ISpecialValidationRule>();
        }

        protected override bool IsBoxResponsibleForValidating(Unit unit)
        {
            return IsDanceLift(unit);
        }

        protected override bool ValidateBox(Unit unit)
        {
            // Runs before the split, so the parts checked below come from the name as
            // RemoveInvalidSigns leaves it.
            UnitMarker.RemoveInvalidSigns(unit);

            var sb = new StringBuilder();
            var names = unit.ElementName.Split('+');
            bool isCombo = names.Length > 1;

            foreach (var name in names)
            {
                // Each part is wrapped in its own Unit so the budget and rules see one element at
                // a time; a two-part lift can spend two solo slots.
                if (CheckMaxSoloRules(new Unit {ElementName = name}) == false)
                    return false;

                // CheckSpecialRules is true when no rule accepts the part, which rejects the unit.
                if (CheckSpecialRules(name))
                    return false;
            }

            // Runs only after every part has passed, so nothing from a rejected unit is recorded
            // in the repetition store.
            foreach (var name in names)
            {
                sb.Append(name);

                if (IsElementRepeated(isCombo, name))
                    sb.Append('*');

                sb.Append('+');
            }

            // For example, parts "StaLi" and "CuLi" where only the second counts as repeated
            // become "StaLi+CuLi*"; TrimEnd drops the trailing separator.
            unit.ElementName = sb.ToString().TrimEnd('+');
            return true;
        }

        private bool CheckDanceLiftRepetition(string element, ElementIn elementIn)
        {
            // True when the store does not report a different nature for the given place, which
            // callers treat as a repetition.
            return !_elementRepetition.IsDifferentNature(element, elementIn);
        }

        private bool CheckRepetitionInCombinationLift(string element)
        {
            var isLiftValidForRepetInCombo = IsLiftValidForRepetitionInCombo(element);
            var isSolo = CheckDanceLiftRepetition(element, ElementIn.Solo) && isLiftValidForRepetInCombo;

            // A repetition found in combination counts unless the lift has the [CR][uo]Li form;
            // such lifts count only when their solo check also finds a repetition.
            return (_elementRepetition.IsRepetitionInCombination(element) && !isLiftValidForRepetInCombo) || isSolo;
        }

        private bool CheckSpecialRules(string element)
        {
            return !SpecialValidationRules
                .Any(specialValidationRule =>
                    specialValidationRule.Validate(new Unit {ElementName = element}));
        }

        private static bool IsDanceLift(Unit unit)
        {
            var names = unit.ElementName.Split('+');
            var isResult = true;

            foreach (var name in names)
            {
                // Every prefix is optional and the pattern is unanchored, so any part containing
                // "Li" matches unless it is choreographic.
                if (!Regex.IsMatch(name, @"[A-Z]{0,1}[t]{0,1}[aluo]{0,1}Li") || name.IsChoreographic())
                    isResult = false;
            }

            return isResult;
        }

        private bool IsElementRepeated(bool isCombo, string element)
        {
            bool result;
            var place = ElementIn.Solo;

            if (isCombo)
            {
                // Without combination checking, every part of a combo is marked as repeated.
                if (_checkCombinationLift)
                {
                    result = CheckRepetitionInCombinationLift(element) ||
                             CheckDanceLiftRepetition(element, ElementIn.Solo);
                    // Only this branch records the part under Combo; the others record it under
                    // Solo.
                    place = ElementIn.Combo;
                }
                else
                    result = true;
            }
            else
            {
                // A single lift is compared against both solo and combo records.
                result = CheckDanceLiftRepetition(element, ElementIn.Solo | ElementIn.Combo);
            }

            _elementRepetition.Add(element, place);
            return result;
        }

        private static bool IsLiftValidForRepetitionInCombo(string element)
        {
            // Matches "CuLi", "CoLi", "RuLi" or "RoLi" anywhere in the part.
            return Regex.IsMatch(element, "[CR][uo]Li");
        }
    }
}
