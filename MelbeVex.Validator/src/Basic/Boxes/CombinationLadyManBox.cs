/*
 * Validates a two-part combination element written as a lady part plus a man part, for one
 * configured sequence type. The responsibility test checks that the upper-cased combination name
 * holds both the lady code and the man code for that type. ValidateBox then takes one of two
 * paths. With no identification name it spends a solo budget slot and needs at least one special
 * rule to accept the unit. With an identification name it only requires every part to start with
 * that name. Either way the name must split into exactly two parts, lady first, and once the box
 * marks itself validated it rejects every later unit.
 */
namespace MelbeVex.Validator.Basic.Boxes
{
    using System.Collections.Generic;
    using System.Linq;
    using ElementValidation;
    using Infrastructure.DomainModel.Performance;

    public class CombinationLadyManBox : BoxValidator
    {
        private readonly CombinationLadyManType _combinationLadyManType;

        private readonly string _identificationName;
        /// <summary>
        /// Once set, every later ValidateBox call returns false, so the box accepts at most one
        /// pass through its rules.
        /// </summary>
        private bool _isAlreadyValidated;

        public CombinationLadyManBox(string identificationName, CombinationLadyManType combinationLadyManType, params ICombinationLadyManSpecialValidationRule[] combinationLadyManSpecialRules)
        {
            _identificationName = identificationName;
            _combinationLadyManType = combinationLadyManType;
            _isAlreadyValidated = false;
            SpecialValidationRules = new List<ISpecialValidationRule>(combinationLadyManSpecialRules);
        }

        protected override bool IsBoxResponsibleForValidating(Unit unit)
        {
            return IsCombinationLadyMan(unit);
        }

        protected override bool ValidateBox(Unit unit)
        {
            if (_isAlreadyValidated)
                return false;

            // Split before the branches, so the count and order checks at the end see the same
            // parts.
            string[] splitNames = unit.ElementName.Split('+');

            if (string.IsNullOrEmpty(_identificationName))
            {
                // A failed budget check returns before RemoveInvalidSigns, so the unit name is
                // left untouched.
                if (CheckMaxSoloRules(unit) == false)
                    return false;

                UnitMarker.RemoveInvalidSigns(unit);
                // Any stops at the first accepting rule, so later rules are not asked about this
                // unit.
                var valid = SpecialValidationRules.Any(specialValidationRule => specialValidationRule.Validate(unit));
                // The box closes once every rule reports IsValidated, even when this unit is then
                // rejected below.
                if (SpecialValidationRules.All(rule => rule.IsValidated))
                    _isAlreadyValidated = true;

                if (valid == false)
                    return false;
            }
            else
            {
                // Closed before the name check, so a first unit with a mismatching name still uses
                // up the box.
                _isAlreadyValidated = true;
                bool hasSameIdName = true;
                foreach (string name in splitNames)
                {
                    // Case-sensitive prefix test on every part: with the name "OFT", "OFTL1+OFTM1"
                    // passes and "OFTL1+PSTM1" fails.
                    if (!name.StartsWith(_identificationName))
                        hasSameIdName = false;
                }

                if (!hasSameIdName)
                {
                    return false;
                }
            }

            // CheckCount runs first, so CheckOrder indexes parts 0 and 1 only when exactly two
            // exist.
            return CheckCount(splitNames.Length) && CheckOrder(splitNames);
        }

        private static bool CheckCount(int count)
        {
            return count == 2;
        }

        private static bool CheckOrder(IReadOnlyList<string> splitNames)
        {
            // The order rule, in any case: the lady part ("L" or "W") must come first and the man
            // part ("M") second.
            var first = splitNames[0].ToUpper();
            var second = splitNames[1].ToUpper();
            // For example, "TWL+TWM" passes because the first part has L and no M and the second
            // has M, while "TWM+TWL" fails because the first part contains M.
            return (first.Contains("W") || first.Contains("L")) && !first.Contains("M") && second.Contains("M");
        }

        private bool IsCombinationLadyMan(
            Unit unit)
        {
            var elementName = unit.ElementName.ToUpper();
            // Non-combinations are refused before the name is split.
            if (unit.ElementName.IsCombination() is false)
                return false;

            var splitNames = unit.ElementName.Split('+');

            return _combinationLadyManType switch
            {
                CombinationLadyManType.PatternDanceTypeStepSequence => splitNames.All(name =>
                    (elementName.Contains("PSTL") || elementName.Contains("PSTW")) && elementName.Contains("PSTM")),
                CombinationLadyManType.OneFootTurnsStepSequence => splitNames.All(name =>
                    (elementName.Contains("OFTL") || elementName.Contains("OFTW")) && elementName.Contains("OFTM")),
                CombinationLadyManType.OneFootStepSequence => splitNames.All(name =>
                    (elementName.Contains("OFSTL") || elementName.Contains("OFSTW")) &&
                    elementName.Contains("OFSTM")),
                CombinationLadyManType.StepSequence => splitNames.All(name =>
                    (elementName.Contains("ISTL") || elementName.Contains("ISTW") ||
                     elementName.Contains("ESTL") || elementName.Contains("ESTW")) &&
                    (elementName.Contains("ISTM") || elementName.Contains("ESTM"))),
                CombinationLadyManType.Twizzle => splitNames.All(name =>
                    (elementName.Contains("TWL") || elementName.Contains("TWW")) && elementName.Contains("TWM")),
                _ => false
            };
        }
    }
}
