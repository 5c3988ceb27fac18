/*
 * Validates the spins of a free program box by checking each unit against the box's Spin rules,
 * the spin limit, repeated abbreviations and the required fly entrance and change of foot. Every
 * unit within the limit adds one entry to ElementInvalid.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes.Free
{
    public class FreeProgramSpinBox : SpinBox, IFreeSpinBoxValidator
    {
        /// <summary>
        /// Every name passed to ValidateBox, including rejected ones, in order; its length is the
        /// number of spins seen so far.
        /// </summary>
        private readonly IList<string> _alreadyPerformed;
        /// <summary>
        /// Abbreviations, without error marks and level, of spins that passed the rule check; a
        /// second use of one is rejected.
        /// </summary>
        private readonly IList<string> _repetitions;
        /// <summary>
        /// Must be set before a unit reaches GetAbbreviation, because the constructor does not
        /// assign it.
        /// </summary>
        public INameFinder NameFinder { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="FreeProgramSpinBox"/> class.
        /// </summary>
        /// <param name="requiredFlyEntrance">The required fly entrance.</param>
        /// <param name="requiredChangeOfFoot">The required change of foot.</param>
        /// <param name="specialValidationRules">The special validation rules.</param>
        public FreeProgramSpinBox(int requiredFlyEntrance = 0, int requiredChangeOfFoot = 0, params ISpinSpecialValidationRule[] specialValidationRules)
        {
            RequiredFlyEntrance = requiredFlyEntrance;
            RequiredChangeOfFoot = requiredChangeOfFoot;
            SpinRules = new List<ISpinSpecialValidationRule>(specialValidationRules.ToList().FindAll(rule => rule is Spin));
            _repetitions = new List<string>();
            _alreadyPerformed = new List<string>();
        }
        /// <summary>
        /// Validates the box.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        protected override bool ValidateBox(Unit unit)
        {
            int totalSpins = SpinRules.Count;
            // The unit is recorded before any check, so rejected spins still count towards the
            // limit. Beyond the number of Spin rules, a unit is rejected without an ElementInvalid
            // entry.
            _alreadyPerformed.Add(unit.ElementName);
            int alreadyPerformedSpins = _alreadyPerformed.Count;
            if (alreadyPerformedSpins > totalSpins)
            {
                return false;
            }
            if (!CheckSpinRules(_alreadyPerformed))
            {
                ElementInvalid.Add(true);
                return false;
            }
            string abbreviation = GetAbbreviation(unit);
            if (_repetitions.Contains(abbreviation))
            {
                ElementInvalid.Add(true);
                return false;
            }
            _repetitions.Add(abbreviation);
            // Spins left after this one: with 3 Spin rules, the second unit passes 1 to both
            // required checks.
            int remainingSpins = totalSpins - alreadyPerformedSpins;
            bool isValid = CheckRequiredFly(abbreviation, remainingSpins) && CheckRequiredChangeOfFoot(abbreviation, remainingSpins);
            ElementInvalid.Add(!isValid);
            return isValid;
        }
        private string GetAbbreviation(Unit unit)
        {
            string noErrorMarks = NameFinder.RemoveErrorMarks(unit.ElementName);
            string withoutLevel = NameFinder.GetNameWithoutLevel(noErrorMarks);
            return withoutLevel;
        }
    }
}
