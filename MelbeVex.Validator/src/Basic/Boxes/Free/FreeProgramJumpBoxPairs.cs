/*
 * Validates the jump units of a pairs free program box, rewriting each unit's element name with
 * '*' on rejected parts and REP parts for repetitions. ValidateBox decides how many parts may stay
 * valid, lets InvalidateJumpsWhichAreToMuch star the rest and record the jumps, then runs the Or
 * and JumpCombination rules on the cleaned name and restores the stars. The combination slot
 * array, the shared element repetition record and the solo jump count persist between calls, so
 * the outcome depends on unit order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes.Free
{
    public class FreeProgramJumpBoxPairs : JumpBox, IFreeJumpBoxValidator
    {
        /// <summary>
        /// Slot 0 is used by two-part and slot 1 by three-part combinations, while slot 2 is only
        /// read; the caller's array is decremented in place.
        /// </summary>
        private readonly int[] _remainingJumpCombination;
        private readonly JumpBox.CheckTypeJumpBox _checkTypeJumpBox;
        private readonly IElementRepetition _elementRepetition;
        /// <summary>
        /// Number of single-part units seen so far; the second one gets a REP marker.
        /// </summary>
        private int _soloJumpCount;
        /// <summary>
        /// Initializes a new instance of the <see cref="FreeProgramJumpBoxPairs"/> class.
        /// </summary>
        /// <param name="remainingJumpCombination">The remaining jump combination.</param>
        /// <param name="elementRepetition">The element repetition.</param>
        /// <param name="validationYear">The validation year.</param>
        /// <param name="jumpRepetitionRules">The jump repetition rules.</param>
        /// <param name="checkTypeJumpBox">The check type jump box.</param>
        /// <param name="jumpSpecialRules">The jump special rules.</param>
        public FreeProgramJumpBoxPairs(
            int[] remainingJumpCombination,
            IElementRepetition elementRepetition,
            ValidationYear validationYear,
            IEnumerable<IJumpRepetitionRule> jumpRepetitionRules,
            JumpBox.CheckTypeJumpBox checkTypeJumpBox = JumpBox.CheckTypeJumpBox.None,
            params IJumpSpecialValidationRule[] jumpSpecialRules)
            : base(jumpRepetitionRules, checkTypeJumpBox)
        {
            _remainingJumpCombination = remainingJumpCombination;
            _elementRepetition = elementRepetition;
            ValidationYear = validationYear;
            SequenceCount = 1;
            _checkTypeJumpBox = checkTypeJumpBox;
            // Only Or and JumpCombination rules are kept.
            SpecialValidationRules = new List<ISpecialValidationRule>(Array.FindAll(jumpSpecialRules, rule => rule is Or || rule is JumpCombination));
        }
        /// <summary>
        /// Validates the box.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        protected override bool ValidateBox(Unit unit)
        {
            UnitMarker.RemoveInvalidSigns(unit);
            // A REP part from earlier processing is dropped so the markers are rebuilt from
            // scratch.
            unit.ElementName = unit.ElementName.Replace("+REP", string.Empty);
            // Once every kept rule has been validated, the box takes no more units; with no rules
            // both counts are zero, so every unit is rejected.
            if (SpecialValidationRules.Count(specialValidationRule => specialValidationRule.IsValidated) == SpecialValidationRules.Count)
            {
                return false;
            }

            int requiredCount = 3;
            bool isCombination = unit.ElementName.IsJumpCombination() || unit.ElementName.IsJumpSequence();
            // A combination or sequence arriving when slots 0 and 1 are used up but slot 2 remains
            // is treated like a wrong sequence: at most one part stays valid, or none under
            // InvalidateStrict.
            bool invalidateAllCombinedJumps = (_remainingJumpCombination[0] + _remainingJumpCombination[1] == 0 && _remainingJumpCombination[2] > 0) && isCombination;
            bool invalidateAllIfSequenceIsWrong = !ValidateJumpSequence(unit) || invalidateAllCombinedJumps;
            if (invalidateAllIfSequenceIsWrong)
            {
                requiredCount = !_checkTypeJumpBox.HasFlag(JumpBox.CheckTypeJumpBox.InvalidateStrict) ? 1 : 0;
            }

            InvalidateJumpsWhichAreToMuch(unit, requiredCount);
            // The marked name is split before the signs are removed below, so splitElements keeps
            // the stars that are restored at the end.
            string[] splitElements = unit.ElementName.Split('+');

            // Counts jump parts only, leaving out REP, sequence and combination flag parts.
            int jumpCount = splitElements.Length - splitElements.Count(part => part.IsRepetitionFlag());
            if (unit.ElementName.HasSequenceFlag())
            {
                jumpCount--;
            }

            if (unit.ElementName.HasCombinationFlag())
            {
                jumpCount--;
            }

            // The rules see the name without stars.
            UnitMarker.RemoveInvalidSigns(unit);
            bool setRepFlag = false;
            bool invalidateAllJumps = false;
            // If no rule accepts the cleaned name, a combined-jump unit is kept with an added REP,
            // and any other unit is rejected.
            if (!SpecialValidationRules.Any(specialValidationRule => specialValidationRule.Validate(unit)))
            {
                if (invalidateAllCombinedJumps)
                {
                    setRepFlag = true;
                }
                else
                {
                    invalidateAllJumps = true;
                }
            }
            // The slot is consumed before a possible rejection, so even a rejected combination
            // uses one.
            if (isCombination)
            {
                ReduceJumpCombinationCount(jumpCount);
            }
            if (invalidateAllJumps)
            {
                return false;
            }
            string[] splitInvalidSigns = unit.ElementName.Split('+');
            // Relies on sign removal keeping the number of parts, so index i matches in both
            // arrays; a part that was starred before cleaning gets its '*' back.
            for (int i = 0; i < splitElements.Length; i++)
            {
                string splitElement = splitElements[i];
                string withInvalidSigns = splitInvalidSigns[i];
                if (splitElement.IsInvalid() && !withInvalidSigns.IsInvalid())
                {
                    splitInvalidSigns[i] = withInvalidSigns + "*";
                }
            }
            StringBuilder sb = new StringBuilder();
            foreach (string splitElement in splitInvalidSigns)
            {
                sb.Append(splitElement);
                sb.Append('+');
            }
            if (setRepFlag)
            {
                sb.Append("REP");
                sb.Append('+');
            }
            unit.ElementName = sb.ToString().TrimEnd('+');
            return true;
        }
        private static int GetRevolutions(string elementName)
        {
            // Reads the first character as the revolution count, with 0 passed to ParseInteger as
            // the default.
            return ParseHelper.ParseInteger(elementName.Substring(0, 1), 0);
        }
        /// <summary>
        /// Invalidates the jumps which are to much.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="validElementCount">Count of the valid elements.</param>
        private void InvalidateJumpsWhichAreToMuch(Unit unit, int validElementCount)
        {
            string[] splitElements = unit.ElementName.Split('+');
            bool isSingle = splitElements.Length > 1;
            // Parts of a unit with more than one part are recorded as combo elements, and a lone
            // part as solo.
            ElementIn elementIn = isSingle ? ElementIn.Combo : ElementIn.Solo;
            if (splitElements.Length == 1)
            {
                _soloJumpCount++;
            }
            StringBuilder sb = new StringBuilder();
            bool repeatIdentifier = false;
            for (int i = 0; i < splitElements.Length; i++)
            {
                string element = splitElements[i];
                sb.Append(element);
                bool invalidateElement = false;
                string abbreviation = NameFinder.RemoveErrorMarks(element).RemoveInvalidSigns();
                SaveElementAsAlreadyPerformed(abbreviation, elementIn);
                // Each part is recorded first and then checked against the repetition rules. A
                // repeatable repeat later adds REP, and a non-repeatable one is starred.
                Tuple<bool, bool> repeatable = CheckRepetitionRules(abbreviation, elementIn.HasFlag(ElementIn.Combo));
                if (repeatable.Item2)
                {
                    repeatIdentifier = true;
                }
                if (!repeatable.Item1)
                {
                    sb.Append('*');
                    invalidateElement = true;
                }
                else if (i >= validElementCount)
                {
                    // Parts past the allowed count are invalid, but flag parts among them get no
                    // star.
                    if (!element.IsRepetitionFlag() && !element.IsSequenceFlag() && !element.IsCombinationFlag())
                    {
                        sb.Append('*');
                    }
                    invalidateElement = true;
                }
                else if (_elementRepetition.IsRepetition(element, ElementIn.Solo))
                {
                    // A jump already recorded in the repetition record as solo is starred and
                    // counted invalid.
                    sb.Append('*');
                    invalidateElement = true;
                }
                else if ((elementIn == ElementIn.Solo && _elementRepetition.IsRepetition(element, ElementIn.Combo)) ||
                         (_elementRepetition.IsRepetition(element) && _elementRepetition.IsRepetitionInCombination(element) && elementIn.HasFlag(ElementIn.Combo)))
                {
                    // A solo part already recorded as combo, or a combo part reported as repeated
                    // both overall and in combination, is starred without counting as invalid, so
                    // the solo REP check below still applies.
                    sb.Append('*');
                }
                if (elementIn.HasFlag(ElementIn.Solo) && _soloJumpCount == 2 && !invalidateElement)
                {
                    // Only the second single-part unit gets '+REP' after its part, and only if
                    // that part was not invalidated; REP becomes its own part when the name is
                    // split again.
                    sb.Append("+REP");
                }
                int revolutions = GetRevolutions(element);
                if ((revolutions == 2 && element.Contains("A")) || revolutions > 2)
                {
                    // Only jumps with more than two revolutions, or two revolutions and an 'A' in
                    // the name, are recorded. This happens after the checks, so a part is never
                    // compared with itself.
                    _elementRepetition.Add(element, elementIn);
                }
                sb.Append('+');
            }
            if (repeatIdentifier)
            {
                sb.Append("REP");
                sb.Append('+');
            }
            unit.ElementName = sb.ToString().TrimEnd('+');
        }
        private bool JumpCombinationCanBeDone(int elementCount)
        {
            return _remainingJumpCombination[elementCount - 2] > 0;
        }
        private void ReduceJumpCombinationCount(int elementCount)
        {
            // If it is one, there cannot be a combination!
            // If it is either four or five, do nothing!
            if (elementCount <= 1 || elementCount >= 4)
            {
                return;
            }
            // If the slot for this size is used up, the other size's slot is taken if it has any
            // left. Example: 3 parts with slots [1,0,x] leave [0,0,x].
            bool isJumpCombinationInRange = _remainingJumpCombination[elementCount - 2] <= 0;
            // If no combination availabe, choose other combination if possible
            if (isJumpCombinationInRange)
            {
                switch (elementCount)
                {
                    case 2:
                        if (JumpCombinationCanBeDone(3)) { _remainingJumpCombination[1] -= 1; }
                        break;
                    case 3:
                        if (JumpCombinationCanBeDone(2)) { _remainingJumpCombination[0] -= 1; }
                        break;
                }
            }
            else
            {
                _remainingJumpCombination[elementCount - 2] -= 1;
            }
        }
    }
}
