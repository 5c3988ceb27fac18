/*
 * Validates edge elements, single or joined with '+', and marks each repeated part by appending
 * '*' to it in the unit's name. A unit belongs here when every part contains "Ee" and none is
 * choreographic. ValidateBox checks every part against the solo budget and the special rules
 * before anything is recorded. Only then does it run each part through the repetition check,
 * record it in the shared IElementRepetition and rebuild the name. For parts containing "SpEe"
 * that repetition result is replaced by a per-box counter.
 */
namespace MelbeVex.Validator.Basic.Boxes
{
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using ElementValidation;
    using Infrastructure.DomainModel.Performance;

    public class EdgeElementBox : BoxValidator, IEdgeElementBoxValidator
    {
        private readonly bool _checkEdgeElementCombination;
        private readonly IElementRepetition _elementRepetition;
        /// <summary>
        /// Counts down on each SpEe part and is never reset. From 2 it goes to 1 and then 0,
        /// leaving the first two unmarked, and the third part brings it to -1 and is marked, as is
        /// every later one.
        /// </summary>
        private int _edgeElementValidForRepetition = 2;

        public EdgeElementBox(IElementRepetition elementRepetition, bool checkEdgeElementCombination, params IEdgeElementSpecialValidationRule[] edgeElementSpecialRules)
        {
            _elementRepetition = elementRepetition;
            _checkEdgeElementCombination = checkEdgeElementCombination;
            // Copied into a new list and assigned through the property, so the rule budgets are
            // computed.
            SpecialValidationRules = new System.Collections.Generic.List<ISpecialValidationRule>(edgeElementSpecialRules);
        }

        public EdgeElementBox(IElementRepetition elementRepetition)
        {
            _elementRepetition = elementRepetition;
            _checkEdgeElementCombination = false;
            // With no rules, the solo budget is zero and no Or rules exist, so CheckMaxSoloRules
            // returns false and ValidateBox rejects the unit.
            SpecialValidationRules = new System.Collections.Generic.List<ISpecialValidationRule>();
        }

        protected override bool IsBoxResponsibleForValidating(Unit unit)
        {
            return IsEdgeElement(unit);
        }

        protected override bool ValidateBox(Unit unit)
        {
            UnitMarker.RemoveInvalidSigns(unit);

            var sb = new StringBuilder();
            var names = unit.ElementName.Split('+');
            bool isCombo = names.Length > 1;

            foreach (var name in names)
            {
                // Each part gets its own Unit, so a combination can spend one solo slot per part.
                if (CheckMaxSoloRules(new Unit {ElementName = name}) == false)
                    return false;

                // True when no special rule accepts the part, which rejects the whole unit.
                if (CheckSpecialRules(name))
                    return false;
            }

            // Reached only when all parts passed, so a rejected unit leaves the repetition store
            // unchanged.
            foreach (var name in names)
            {
                sb.Append(name);

                if (IsElementRepeated(isCombo, name))
                    sb.Append('*');

                sb.Append('+');
            }

            // On a fresh box, "SpEe+SpEe+SpEe" becomes "SpEe+SpEe+SpEe*" through the SpEe counter;
            // TrimEnd drops the trailing separator.
            unit.ElementName = sb.ToString().TrimEnd('+');
            return true;
        }

        private bool CheckEdgeElementRepetition(string element, ElementIn elementIn)
        {
            // True when the store does not report a different nature for the given place, which
            // callers treat as a repetition.
            return !_elementRepetition.IsDifferentNature(element, elementIn);
        }

        private bool CheckRepetitionInEdgeElementCombination(string element)
        {
            var isEdgeElementValidForRepetInCombo = IsEdgeElementValidForRepetition(element);
            var isSolo = CheckEdgeElementRepetition(element, ElementIn.Solo) && isEdgeElementValidForRepetInCombo;

            // && binds before ||: either a repetition in combination for a non-SpEe part, or a
            // SpEe part whose solo check finds a repetition.
            return _elementRepetition.IsRepetitionInCombination(element) &&
                   !isEdgeElementValidForRepetInCombo ||
                   isSolo;
        }

        private bool CheckSpecialRules(string element)
        {
            return !SpecialValidationRules
                .Any(specialValidationRule =>
                    specialValidationRule.Validate(new Unit {ElementName = element}));
        }

        private static bool IsEdgeElement(Unit unit)
        {
            var names = unit.ElementName.Split('+');
            var isResult = true;

            foreach (var name in names)
            {
                // Every prefix is optional and the pattern is unanchored, so any part containing
                // "Ee" matches unless it is choreographic.
                if (!Regex.IsMatch(name, @"[SCI]{0,1}[Berp]{0,1}Ee") || name.IsChoreographic())
                    isResult = false;
            }

            return isResult;
        }

        private static bool IsEdgeElementValidForRepetition(string element)
        {
            // Matches only the literal "SpEe", anywhere in the part.
            return Regex.IsMatch(element, "[S][p]Ee");
        }

        private bool IsElementRepeated(bool isCombo, string element)
        {
            bool result;
            var place = ElementIn.Solo;

            if (isCombo)
            {
                if (_checkEdgeElementCombination)
                {
                    result = CheckRepetitionInEdgeElementCombination(element) ||
                             CheckEdgeElementRepetition(element, ElementIn.Solo);
                    place = ElementIn.Combo;
                }
                else
                    result = true;
            }
            else
            {
                result = CheckEdgeElementRepetition(element, ElementIn.Solo | ElementIn.Combo);
            }

            // Recorded before the SpEe override, so SpEe parts are still stored with their place.
            _elementRepetition.Add(element, place);

            //if Sp it can be repeated
            if (!IsEdgeElementValidForRepetition(element))
                return result;

            // Every SpEe part reaches this line and decrements the counter, including parts that
            // have already been marked.
            _edgeElementValidForRepetition--;
            return _edgeElementValidForRepetition <= -1;
        }
    }
}
