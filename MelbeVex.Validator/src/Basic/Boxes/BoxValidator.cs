/*
 * Base for validators that first decide whether a unit belongs to them and then check it against a
 * list of special rules and two rule budgets. Validate runs the subclass's responsibility test
 * first and calls ValidateBox only when that test passes, so a unit outside the box is rejected
 * before any state changes. Assigning SpecialValidationRules recomputes both budgets. Each call to
 * the budget checks that reaches its decrement spends one slot, so the budgets shrink across units
 * until the rule list is assigned again.
 */
namespace MelbeVex.Validator.Basic.Boxes
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using ElementValidation;
    using Infrastructure.DomainModel.Performance;

    public abstract class BoxValidator : IBoxValidator
    {
        private IList<ISpecialValidationRule> _specialValidationRules = new List<ISpecialValidationRule>();

        /// <summary>
        /// Remaining budgets. They stay at zero until SpecialValidationRules is assigned and can go
        /// below zero after repeated checks.
        /// </summary>
        private int _maxCombinationRules = 0;
        private int _maxSoloRules = 0;

        /// <summary>
        /// Starting counts for subclasses, which the decrements below leave unchanged.
        /// </summary>
        protected int CombinationRulesCount { get; private set; }
        protected int SoloRulesCount { get; private set; }

        public IList<ISpecialValidationRule> SpecialValidationRules
        {
            get => _specialValidationRules;
            set
            {
                _specialValidationRules = value;
                // Only assigning a new list resets the budgets; adding to the returned list in
                // place does not.
                SetMaxRules();
            }
        }

        public bool Validate(Unit unit)
        {
            return IsBoxResponsibleForValidating(unit) && ValidateBox(unit);
        }

        protected abstract bool IsBoxResponsibleForValidating(Unit unit);
        protected abstract bool ValidateBox(Unit unit);

        protected bool CheckMaxCombinationRules()
        {
            // Decrement then test: with two JumpCombination rules the first two calls return true
            // and the third returns false, at -1.
            _maxCombinationRules--;
            return _maxCombinationRules >= 0;
        }

        protected bool CheckMaxSoloRules(Unit unit)
        {
            var orRules = SpecialValidationRules.ToList().FindAll(rule => rule is Or);
            var ruleFound = false;

            foreach (Or or in orRules)
            {
                // Read before ValidateRule runs, so a required rule that was not yet validated
                // lets the unit pass without spending a solo slot.
                var isValidated = or.IsValidated;
                if (or.ValidateRule(unit))
                {
                    ruleFound = true;

                    if (or.IsRequired && !isValidated)
                        return true;
                }
            }
            // Second chance: a required rule whose ValidateRequiredRule accepts the unit, given
            // whether any Or rule matched above, also passes it free of charge.
            if (orRules.Cast<Or>().Select(or => new { or, isValidated = or.IsValidated })
                .Where(i => i.or.ValidateRequiredRule(unit, ruleFound) && !i.isValidated).Select(i => i.or).Any())
                return true;


            // Otherwise one solo slot is spent: with one non-required rule the first such unit
            // passes and the second fails.
            _maxSoloRules--;
            return _maxSoloRules >= 0;
        }

        private void SetMaxRules()
        {
            // Required rules get no slot because the checks above let them through without
            // spending one.
            var maxSoloRules = SpecialValidationRules.Count(rule => rule is Or && ((Or)rule).IsRequired is not true);
            _maxSoloRules = maxSoloRules;
            SoloRulesCount = maxSoloRules;

            var maxCombinationRules = SpecialValidationRules.Count(rule => rule is JumpCombination);
            _maxCombinationRules = maxCombinationRules;
            CombinationRulesCount = maxCombinationRules;
        }
    }
}
