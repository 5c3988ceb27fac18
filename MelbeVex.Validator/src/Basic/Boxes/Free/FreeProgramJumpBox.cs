/*
 * Validates the jump units of a free program box one unit at a time, rewriting each unit's element
 * name so that rejected parts carry a trailing '*' and a trailing REP part marks repetitions.
 * ValidateBox first checks the unit against the remaining jump slots and a three-jump limit. It
 * then runs the combination rules and stars the parts beyond the count that the remaining
 * combination slots allow. Finally it checks every part against the repetition, first-jump,
 * same-type and MaxJump rules. State shared across calls includes the decreasing JumpCount, the
 * combination slot array, EulerCount, the first-jump tally and _requiredCount, so results depend
 * on the order in which units are validated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes.Free
{
    public class FreeProgramJumpBox : JumpBox, IFreeJumpBoxValidator
    {
        private const int TWICE = 2;
        /// <summary>
        /// Remaining combination slots: slot 0 is taken by two-part and slot 1 by three-part
        /// combinations, since they are indexed by part count minus two; slot 2 is only read as a
        /// fallback. The array is decremented in place, so the caller's array sees the changes.
        /// </summary>
        private readonly int[] _remainingJumpCombination;
        /// <summary>
        /// Highest number of times one jump type (name without revolution) may occur before further
        /// parts of that type are starred.
        /// </summary>
        private readonly int _sameTypeOfJumps;
        /// <summary>
        /// When set, the first part of every unit is tallied, and a first jump type that already
        /// opened an earlier unit is starred.
        /// </summary>
        private readonly bool _firstJumpDifferent;
        private readonly JumpBox.CheckTypeJumpBox _checkTypeJumpBox;
        /// <summary>
        /// Counts how often each jump name without revolution was the first part of a unit; it is
        /// only filled when _firstJumpDifferent is set.
        /// </summary>
        private readonly IDictionary<string, int> _alreadyPerformedFirstJumps;
        /// <summary>
        /// Number of earlier units for which the slots left were too few for the unmet required
        /// MaxJump rules; it lowers the threshold checked on every later unit.
        /// </summary>
        private int _requiredCount;
        /// <summary>
        /// Check type of the MaxJump rule matched by the current unit's first part; it is reset at
        /// the start of every ValidateBox call.
        /// </summary>
        private MaxJump.CheckTypeJump _usedCheckTypeJump;
        /// <summary>
        /// Initializes a new instance of the <see cref="FreeProgramJumpBox"/> class.
        /// </summary>
        /// <param name="jumpCount">The count.</param>
        /// <param name="remainingJumpCombination">The remaining jump combination.</param>
        /// <param name="validationYear">The validation year.</param>
        /// <param name="jumpRepetitionRules">The jump repetition rules.</param>
        /// <param name="sequenceCount">The sequence count.</param>
        /// <param name="sameTypeOfJumps">The same type of jumps.</param>
        /// <param name="firstJumpDifferent">if set to <c>true</c> [first jump different].</param>
        /// <param name="checkTypeJumpBox">The check type jump box.</param>
        /// <param name="jumpSpecialRules">The jump special rules.</param>
        public FreeProgramJumpBox(
            int jumpCount,
            int[] remainingJumpCombination,
            ValidationYear validationYear,
            IEnumerable<IJumpRepetitionRule> jumpRepetitionRules,
            int sequenceCount,
            int sameTypeOfJumps,
            bool firstJumpDifferent = false,
            JumpBox.CheckTypeJumpBox checkTypeJumpBox = JumpBox.CheckTypeJumpBox.None,
            params IJumpSpecialValidationRule[] jumpSpecialRules)
            : base(jumpRepetitionRules, checkTypeJumpBox)
        {
            JumpCount = jumpCount;
            _remainingJumpCombination = remainingJumpCombination;
            ValidationYear = validationYear;
            SequenceCount = sequenceCount == 0 ? Int32.MinValue : sequenceCount;
            _firstJumpDifferent = firstJumpDifferent;
            _requiredCount = 0;
            // Allows one Euler: ValidateEuler decrements this for each Euler part and fails once
            // it drops below zero.
            EulerCount = 1;
            _sameTypeOfJumps = sameTypeOfJumps;
            _checkTypeJumpBox = checkTypeJumpBox;
            _alreadyPerformedFirstJumps = new Dictionary<string, int>();
            // Only MaxJump, JumpCombination and JumpSequence rules are kept; any other rule passed
            // in is dropped.
            SpecialValidationRules = new List<ISpecialValidationRule>(
                jumpSpecialRules
                .Cast<IJumpSpecialValidationRule>()
                .ToList()
                .FindAll(rule => rule is MaxJump || rule is JumpCombination || rule is JumpSequence));
        }
        /// <summary>
        /// Validates the box.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        protected override bool ValidateBox(Unit unit)
        {
            // Old invalid signs and the repetition flag are removed first, so this method's own
            // markings start fresh.
            UnitMarker.RemoveInvalidSigns(unit);
            SequenceRepeated = false;
            _usedCheckTypeJump = MaxJump.CheckTypeJump.None;
            unit.ElementName = unit.ElementName.RemoveJumpRepetitionFlag();
            // Each unit uses up one slot even if it is then rejected; once the count goes
            // negative, every later unit fails here too.
            JumpCount--;
            if (JumpCount < 0 || !CheckJumpCount(unit))
            {
                return false;
            }
            // Combination rules are switched to free-box mode and run for their own state; their
            // return values are not read here.
            foreach (JumpCombination jumpCombination in SpecialValidationRules.ToList().FindAll(rule => rule is JumpCombination).Cast<JumpCombination>())
            {
                jumpCombination.IsFreeJumpBox = true;
                jumpCombination.ValidateRule(unit);
            }

            List<ISpecialValidationRule> maxJumpValidationRules = SpecialValidationRules.ToList().FindAll(rule => rule is MaxJump);
            // Order matters: parts beyond the allowed count are starred first, then every part is
            // recorded as performed and checked against the MaxJump rules.
            InvalidateJumpsOnlyAfterCount(unit);
            ValidateEachJumpIndividuallyFor(maxJumpValidationRules, unit);
            int requiredCount = maxJumpValidationRules.Count(rule => !rule.IsValidated && ((MaxJump)rule).IsRequired);
            // Accepts the unit as it is while the slots left still cover the unmet required
            // MaxJump rules, less _requiredCount. Example: JumpCount 1, two unmet required rules
            // and _requiredCount 0 gives 1 >= 2, which is false. _requiredCount becomes 1 and the
            // first jump is starred, and the next unit compares 0 with 2 - 1.
            if (JumpCount >= requiredCount - _requiredCount)
            {
                return true;
            }
            _requiredCount++;
            // If the first part matched a MaxJump rule that checks first jumps only, the unit is
            // rejected instead of having its first jump starred.
            if (_usedCheckTypeJump.HasFlag(MaxJump.CheckTypeJump.FirstJump)) 
            { 
                return false; 
            }
            // Otherwise the unit is kept but marked invalid, with only its first part starred.
            string[] splitElements = unit.ElementName.Split('+');
            unit.ElementName = InvalidateFirstJumps(splitElements);
            unit.IsInvalid = true;
            return true;
        }
        private bool CheckEulerBeNotCounted(string abbreviation)
        {
            // True unless EulerNotBeCounted is set and the part is an Euler, so under that flag
            // Euler parts drop out of every count that uses this filter.
            return !_checkTypeJumpBox.HasFlag(JumpBox.CheckTypeJumpBox.EulerNotBeCounted) || !abbreviation.HasEuler();
        }
        private bool CheckJumpCount(Unit unit)
        {
            // Counts real jumps only, ignoring repetition, sequence and combination flag parts
            // and, under EulerNotBeCounted, Euler parts; four or more fail the unit.
            return unit.ElementName.Split('+')
                .Count(s => !s.IsRepetitionFlag() && !s.IsSequenceFlag() && !s.IsCombinationFlag() && CheckEulerBeNotCounted(s)) <= 3;
        }
        private bool CheckSpecialValidationRules(IList<ISpecialValidationRule> maxJumpValidationRules, string elementName, int index)
        {
            // Any consulted rule that does not end the loop sets the result to true. The first
            // rule that validates with a valid revolution resets it to false and stops, and a
            // failed CheckDifferent stops while keeping the earlier value. If no rule is
            // consulted, the result is false.
            bool invalidate = false;
            for (int i = 0; i < maxJumpValidationRules.Count; i++)
            {
                ISpecialValidationRule maxJumpValidationRule = maxJumpValidationRules[i];
                if (maxJumpValidationRule is MaxJump maxJump)
                {
                    // FirstJump rules are consulted only for the part at index 0.
                    if (maxJump.CheckTypeMaxJump.HasFlag(MaxJump.CheckTypeJump.FirstJump) && index > 0)
                    {
                        continue;
                    }
                    Unit unit = new Unit { ElementName = elementName };
                    bool validated = maxJump.ValidateRule(unit);
                    bool valid = maxJumpValidationRule.Validate(unit);
                    // Every consulted rule has its count reduced and the jump saved whether or not
                    // it matched, so this method changes rule state.
                    maxJump.ReduceCount();
                    maxJump.SaveJumpAsAlreadyPerformedPerRule(i, unit);
                    if (validated)
                    {
                        if (!maxJump.CheckDifferent(i)) { break; }
                        // Only a matching rule on the first part whose Validate also passed
                        // records its check type for ValidateBox.
                        if ((index == 0) & valid)
                        {
                            _usedCheckTypeJump = maxJump.CheckTypeMaxJump;
                        }
                        if (maxJump.IsRevolutionValid)
                        {
                            invalidate = false;
                            break;
                        }
                    }
                    invalidate = true;
                }
            }
            return invalidate;
        }
        private int FindElementCountWhichIsValid(int elementCount)
        {
            // Swaps a two-part unit to three, or a three-part unit to two, when the slot for its
            // own size is used up. If the chosen size has no slot either, it falls back to 1 when
            // slot 2 is positive, else 0; other counts pass through. Example: 3 parts with slots
            // [1,0,x] give 2, so the third part is starred; 3 parts with [0,0,1] give 1.
            int validElementCount = elementCount;

            bool invalidateThreeIfNotPossible = validElementCount == 2 && !JumpCombinationCanBeDone(validElementCount);
            bool invalidateTwoIfNotPossible = validElementCount == 3 && !JumpCombinationCanBeDone(validElementCount);

            if (invalidateThreeIfNotPossible)
            {
                validElementCount = 3;
            }
            else if (invalidateTwoIfNotPossible)
            {
                validElementCount = 2;
            }

            if ((validElementCount == 2 || validElementCount == 3) && !JumpCombinationCanBeDone(validElementCount))
            {
                return _remainingJumpCombination[2] > 0 ? 1 : 0;
            }

            return validElementCount;
        }
        private static string InvalidateFirstJumps(IReadOnlyList<string> splitElements)
        {
            // Rebuilds the name with the first part cleaned of invalid signs and then given a '*',
            // leaving the other parts unchanged.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < splitElements.Count; i++)
            {
                if (i == 0)
                {
                    sb.Append(splitElements[i].RemoveInvalidSigns());
                    sb.Append('*');
                }
                else
                {
                    sb.Append(splitElements[i]);
                }
                sb.Append('+');
            }
            return sb.ToString().TrimEnd('+');
        }
        private void InvalidateJumpsOnlyAfterCount(Unit unit)
        {
            string[] splitElements = unit.ElementName.Split('+');
            // Leaves out Euler parts under EulerNotBeCounted and subtracts one each for a sequence
            // flag and a combination flag; the repetition flag was already removed in ValidateBox.
            int curValidElementCount = splitElements.Count(CheckEulerBeNotCounted);
            if (unit.ElementName.HasSequenceFlag())
            {
                curValidElementCount--;
            }
            if (unit.ElementName.HasCombinationFlag())
            {
                curValidElementCount--;
            }
            int possibleElementCount = FindElementCountWhichIsValid(curValidElementCount);

            // ValidateEuler runs only when the sequence check passes, because || short-circuits,
            // so EulerCount is unchanged for a unit with a wrong sequence. Either failure keeps
            // just the first jump, or none under InvalidateStrict.
            bool invalidateAllIfSequenceIsWrong = !ValidateJumpSequence(unit) || !ValidateEuler(unit);
            if (invalidateAllIfSequenceIsWrong)
            {
                possibleElementCount = !_checkTypeJumpBox.HasFlag(JumpBox.CheckTypeJumpBox.InvalidateStrict) ? 1 : 0;
            }
            // Parts are rewritten only when the allowed count differs from the real one; under
            // InvalidateStrict any difference stars every part.
            if (possibleElementCount != curValidElementCount)
            {
                possibleElementCount = _checkTypeJumpBox.HasFlag(JumpBox.CheckTypeJumpBox.InvalidateStrict) ? 0 : possibleElementCount;
                unit.ElementName = InvalidateJumpsWhichAreToMuch(splitElements, possibleElementCount);
            }
            // The combination slot is consumed by the unit's real part count, not by the reduced
            // allowed count.
            ReduceJumpCombinationCount(curValidElementCount);
        }
        private string InvalidateJumpsWhichAreToMuch(IReadOnlyList<string> splitElements, int validElementCount)
        {
            StringBuilder sb = new StringBuilder();
            // Parts at index validElementCount and beyond are starred. Under EulerNotBeCounted an
            // unstarred Euler raises the limit by one: with a limit of 2 and parts [jump, Euler,
            // jump], the Euler lifts it to 3 and the last jump stays unstarred.
            bool allJumpsOfCombinationInvalid = false;
            for (int i = 0; i < splitElements.Count; i++)
            {
                sb.Append(splitElements[i]);
                if (i >= validElementCount)
                {
                    sb.Append('*');
                    // When slots 0 and 1 are used up but slot 2 remains, starring parts of a unit
                    // that kept at least one valid part leads to REP.
                    if (_remainingJumpCombination[0] + _remainingJumpCombination[1] == 0 && _remainingJumpCombination[2] > 0)
                    {
                        allJumpsOfCombinationInvalid = validElementCount > 0;
                    }
                }
                else
                {
                    if (_checkTypeJumpBox.HasFlag(JumpBox.CheckTypeJumpBox.EulerNotBeCounted) && splitElements[i].HasEuler())
                    {
                        validElementCount++;
                    }
                }
                sb.Append('+');
            }
            // The '+' after the last part is still present, so REP becomes its own trailing part,
            // and TrimEnd does not remove it.
            if (allJumpsOfCombinationInvalid || SequenceRepeated || EulerCount < 0)
            {
                sb.Append("REP");
            }
            return sb.ToString().TrimEnd('+');
        }
        private bool IsRepetitionRuleDefinedFor(string nameWithoutErrorMarks)
        {
            // A rule applies when its condition names the jump without revolution or is empty. The
            // jump counts as covered if that rule's RevolutionCount entry for its revolution is
            // not -1, and the first such rule ends the search.
            string nameWithoutRevolution = NameFinder.GetNameWithoutRevolution(nameWithoutErrorMarks);
            bool repetitionDefined = false;
            foreach (IJumpRepetitionRule jumpRepetitionRule in JumpRepetitionRules)
            {
                if (jumpRepetitionRule.Condition.Contains(nameWithoutRevolution) || jumpRepetitionRule.Condition.Count <= 0)
                {
                    int revolution = TypeFinder.GetRevolution(nameWithoutErrorMarks);
                    if (jumpRepetitionRule.RevolutionCount[revolution] > -1)
                    {
                        repetitionDefined = true;
                        break;
                    }
                }
            }
            return repetitionDefined;
        }
        private bool JumpCombinationCanBeDone(int elementCount)
        {
            // Callers pass only 2 or 3, so slot 0 or 1 is read.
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
            // When the slot for this size is used up, the other size's slot is taken if it has any
            // left; if neither has any, nothing changes. Example: 2 parts with slots [0,2,x] leave
            // [0,1,x].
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
        private void SaveFirstJumpAsAlreadyPerformed(string elementName)
        {
            // A count above 1 means the name already opened an earlier unit.
            if (_alreadyPerformedFirstJumps.ContainsKey(elementName))
            {
                _alreadyPerformedFirstJumps[elementName]++;
                
            }
            else
            {
                _alreadyPerformedFirstJumps.Add(elementName, 1);
            }
        }
        private void ValidateEachJumpIndividuallyFor(IList<ISpecialValidationRule> maxJumpValidationRules, Unit unit)
        {
            // Rebuilds the name part by part, re-adding '*' to parts that were already invalid or
            // that fail a check here. After a flag part, every later part is still recorded and
            // run through the MaxJump rules for their side effects, but it is starred without
            // further checks.
            bool isCombination = unit.ElementName.IsJumpCombination() || unit.ElementName.IsJumpSequence();
            ElementIn elementIn = isCombination ? ElementIn.Combo : ElementIn.Solo;
            bool repeatIdentifier = false;
            bool isFlag = false;
            StringBuilder sb = new StringBuilder();
            string[] splitElements = unit.ElementName.Split('+');
            for (int j = 0; j < splitElements.Length; j++)
            {
                string splitElement = splitElements[j];
                bool invalidateElement = splitElement.IsInvalid();
                string noInvalidSignsElement = splitElement.RemoveInvalidSigns();
                sb.Append(noInvalidSignsElement);
                if (noInvalidSignsElement.IsRepetitionFlag() || noInvalidSignsElement.IsSequenceFlag() || noInvalidSignsElement.IsCombinationFlag())
                {
                    sb.Append('+');
                    isFlag = true;
                    continue;
                }
                string noInvErrInvElement = NameFinder.RemoveErrorMarks(noInvalidSignsElement).RemoveInvalidSigns();
                string noInvErrInvRevElement = NameFinder.GetNameWithoutRevolution(noInvErrInvElement).RemoveInvalidSigns();

                if (isFlag)
                {
                    SaveElementAsAlreadyPerformed(noInvErrInvElement, elementIn);
                    SaveElementTypesAsAlreadyPerformed(noInvErrInvRevElement, elementIn);
                    CheckSpecialValidationRules(maxJumpValidationRules, noInvalidSignsElement, j);
                    sb.Append('*');
                    sb.Append('+');
                    continue;
                }
                SaveElementAsAlreadyPerformed(noInvErrInvElement, elementIn);
                SaveElementTypesAsAlreadyPerformed(noInvErrInvRevElement, elementIn);
                // Times includes this occurrence, since the element was saved just above. The
                // second occurrence goes through the repetition rules, and repeatIdentifier keeps
                // the verdict of the latest repeatable one.
                int times = AlreadyPerformedJumps[noInvErrInvElement].Times;
                // If already used, apply repetition rule jump
                if (times == 2)
                {
                    Tuple<bool, bool> repeatable = CheckRepetitionRules(noInvErrInvElement, isCombination);

                    if (repeatable.Item1)
                    {
                        repeatIdentifier = repeatable.Item2;
                    }
                    else
                    {
                        invalidateElement = true;
                    }
                }
                else if (times > 2 && IsRepetitionRuleDefinedFor(noInvErrInvElement))
                {
                    invalidateElement = true;
                }
                if (j == 0 && _firstJumpDifferent)
                {
                    SaveFirstJumpAsAlreadyPerformed(noInvErrInvRevElement);

                    if (_alreadyPerformedFirstJumps[noInvErrInvRevElement] > 1)
                    {
                        invalidateElement = true;
                    }
                }
                // Type counts include the current part: with _sameTypeOfJumps 2, the third part of
                // one type is starred.
                if (AlreadyPerformedJumpTypes[noInvErrInvRevElement].Times > _sameTypeOfJumps)
                {
                    invalidateElement = true;
                }
                bool specialValidationRule = CheckSpecialValidationRules(maxJumpValidationRules, noInvalidSignsElement, j) ;
                // A part of a combination or sequence with five or more revolutions is starred
                // even when the MaxJump rules passed it.
                if (isCombination && TypeFinder.GetRevolution(noInvErrInvElement) >= 5)
                {
                    specialValidationRule = true;
                }
                if (invalidateElement | specialValidationRule)
                {
                    sb.Append('*');
                }
                sb.Append('+');
            }
            // REP goes after the trailing '+', so it becomes its own last part.
            if (repeatIdentifier)
            {
                sb.Append("REP");
            }
            unit.ElementName = sb.ToString().TrimEnd('+');
        }
        private bool ValidateEuler(Unit unit)
        {
            // Without EulerNotBeCounted, Euler parts are not limited here.
            if (!_checkTypeJumpBox.HasFlag(JumpBox.CheckTypeJumpBox.EulerNotBeCounted))
            {
                return true;
            }
            // A unit without a sequence flag that contains an Euler fails if SequenceFound is set,
            // and a sequence-flagged unit fails once such an Euler unit was seen. Both cases set
            // EulerCount to -1, which makes InvalidateJumpsWhichAreToMuch append REP whenever it
            // rewrites a unit.
            if (!unit.ElementName.HasSequenceFlag())
            {
                if (unit.ElementName.HasEuler())
                {
                    EulerInComboFound = true;
                    if (SequenceFound)
                    {
                        EulerCount = -1;
                        return false;
                    }
                }
            }
            else
            {
                if (EulerInComboFound)
                {
                    EulerCount = -1;
                    return false;
                }
            }
            // Example: starting from 1, a unit with one Euler leaves 0 and passes; the next Euler
            // unit drops it to -1 and fails.
            string[] splitElements = unit.ElementName.Split('+');
            foreach (string elementName in splitElements)
            {
                if (elementName.HasEuler())
                {
                    EulerCount--;
                }
            }
            return EulerCount >= 0;
        }
    }
}
