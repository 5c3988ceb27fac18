/*
 * Checks a jump combination or sequence against a per-revolution budget, a jump limit, optional
 * position-by-position conditions and optional permitted-jump patterns, and rewrites the element
 * name to mark the parts that break them. ValidateRule walks the '+'-separated parts once.
 * IsRevolutionCountAllowedFor appends each part to a shared name builder and spends the revolution
 * budget, the condition list is narrowed part by part, and a '*' is appended to each offending
 * part. The rebuilt name replaces the unit's name. The unit may then be invalidated, or an
 * all-double combination is re-marked by base value in ComboJumpWithHighestBaseValue. TypeFinder
 * must be set before validating; NameFinder and ElementCache are used only on the base-value path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

public class JumpCombination : SpecialValidationRule, IJumpSpecialValidationRule
{
    private readonly CheckTypeJumpCombination _checkType;
    private readonly CheckTypeCaseCombination _checkTypeCaseCombination;
    private readonly JumpBox.CheckTypeJumpBox _checkTypeJumpBox;
    private readonly IList<string> _conditions;
    private readonly StringBuilder _elementNameBuilder;
    /// <summary>
    /// Index r-1 holds how many r-revolution jumps may still be done; e.g. {0, 2, 1} allows two
    /// double jumps and one triple jump.
    /// </summary>
    private readonly int[] _maxAllowedRevolutions;
    private readonly int _maxJumps;
    private readonly IList<string> _orRules;
    private readonly ValidationYear _validationYear;

    private int[] _revolutionsWhichCanBeDone;
    /// <summary>
    /// Set once a combination or sequence flag part is met; every later part of the same name is
    /// then treated as coming after that flag.
    /// </summary>
    private bool _wasComboOrSequence;
    [Flags]
    public enum CheckTypeCaseCombination
    {
        None = 0,
        IsNot = 1
    }

    [Flags]
    public enum CheckTypeJumpCombination
    {
        None = 0,
        NoHighestBaseValue = 1
    }

    public IElementCache ElementCache { get; set; }

    public bool IsFreeJumpBox { get; set; }
    public INameFinder NameFinder { get; set; }
    public ITypeFinder TypeFinder { get; set; }

    public JumpCombination(
        int[] maxRevolutions,
        int maxJumps,
        ValidationYear validationYear,
        IEnumerable<string> condition,
        CheckTypeJumpCombination checkType = CheckTypeJumpCombination.None,
        JumpBox.CheckTypeJumpBox checkTypeJumpBox = JumpBox.CheckTypeJumpBox.None,
        CheckTypeCaseCombination checkTypeCaseCombination = CheckTypeCaseCombination.None,
        string[] orRules = null)
    {
        _maxAllowedRevolutions = maxRevolutions;
        _elementNameBuilder = new StringBuilder();
        _maxJumps = maxJumps;
        _validationYear = validationYear;
        _checkType = checkType;
        _checkTypeJumpBox = checkTypeJumpBox;
        _checkTypeCaseCombination = checkTypeCaseCombination;
        _conditions = new List<string>(condition);
        _orRules = orRules == null ? new List<string>() : new List<string>(orRules);
    }

    public override bool ValidateRule(Unit unit)
    {
        _wasComboOrSequence = false;
        // A free box works on a copy, so its configured budget is untouched. Otherwise this is the
        // same array as _maxAllowedRevolutions, so decrements carry over into later calls.
        _revolutionsWhichCanBeDone = IsFreeJumpBox ? new List<int>(_maxAllowedRevolutions).ToArray() : _maxAllowedRevolutions;
        _elementNameBuilder.Clear();

        string[] splitNames = unit.ElementName.Split('+');
        // Names that are neither a jump sequence nor a combination return false, leaving the rule
        // unvalidated.
        if (!unit.ElementName.IsJumpSequence() && !unit.ElementName.IsJumpCombination())
        {
            return false;
        }

        var jumps = 0;
        // Read before the loop spends any budget, so it is the double-jump allowance at the start
        // of this call.
        var maxAllowedDoubleJumps = GetMaxAllowedDoubleJumps();
        // A free box caps the element count at _maxJumps; otherwise the largest entry of the
        // budget array is used, e.g. 2 for {0, 2, 1}.
        var maxAllowedElementCount = IsFreeJumpBox ? _maxJumps : _revolutionsWhichCanBeDone.Max();

        var oldConditions = new List<string>(_conditions);
        var checkConditions = oldConditions.Count <= 0;
        var validation = true;
        var checkSingleJumps = true;
        // _conditions is reused as scratch space for the surviving conditions and is empty when
        // the call ends, so configured conditions apply only to the first call on an instance.
        _conditions.Clear();

        for (var i = 0; i < splitNames.Length; i++)
        {
            var splitName = splitNames[i];

            //check permitted Jump
            var isPermittedJump = IsPermittedJump(splitName);
            if (!isPermittedJump)
            {
                checkSingleJumps = false;
            }

            // A condition survives this part when its part at the same index is a substring of the
            // name part and, at the last name part, the condition has no parts left. A condition
            // shorter than the name survives only flag parts. E.g. "3Lz+2T" survives all of
            // "3Lz+2T" but is dropped at "2Lo" in "3Lz+2T+2Lo".
            foreach (var condition in oldConditions)
            {
                var conditionSplit = condition.Split('+');
                if (conditionSplit.Length > i)
                {
                    var conditionPart = conditionSplit[i];
                    if (splitName.Contains(conditionPart))
                    {
                        if (splitNames.Length != i + 1 || conditionSplit.Length <= i + 1)
                        {
                            _conditions.Add(condition);
                        }
                    }
                }
                else
                {
                    if (splitName.IsRepetitionFlag() ||
                        splitName.IsSequenceFlag() ||
                        splitName.IsCombinationFlag())
                    {
                        _conditions.Add(condition);
                    }
                }

                // After the inner loop this tells whether any condition survived this part; once
                // all are dropped the list stays empty and the value stays false.
                checkConditions = _conditions.Count > 0;
            }

            oldConditions = new List<string>(_conditions);
            _conditions.Clear();

            if (_elementNameBuilder.Length != 0)
            {
                _elementNameBuilder.Append('+');
            }

            // Captured before IsRevolutionCountAllowedFor, which may set the flag for this very
            // part; a flag part gets no star anyway.
            var wasCombo = _wasComboOrSequence;
            // This call also appends splitName to the name builder, so it must run after the '+'
            // above and before any '*' below.
            var revolutionCountAllowed = IsRevolutionCountAllowedFor(splitName);

            if (revolutionCountAllowed)
            {
                // Turns false once any part exceeds its budget; only the NoHighestBaseValue branch
                // reads it.
                validation = false;
            }

            // Counts real jumps that come before any combination or sequence flag; with
            // EulerNotBeCounted, Euler parts are not counted either.
            if (!wasCombo &&
                !splitName.IsRepetitionFlag() &&
                !splitName.IsSequenceFlag() &&
                !splitName.IsCombinationFlag() &&
                CheckEulerBeNotCounted(splitName))
            {
                jumps++;
            }

            //Do not add all jumps with max revolutions
            var notAllowedRevolutions = !revolutionCountAllowed && !wasCombo;

            // A part is starred when it is over budget or comes after a flag, when the conditions
            // no longer match, when it is not permitted, or when the jump count passes
            // maxAllowedElementCount. Flags and invalid parts never get a star.
            if (!notAllowedRevolutions || !checkConditions || !isPermittedJump || jumps > maxAllowedElementCount)
            {
                if (!splitName.IsRepetitionFlag() && !splitName.IsSequenceFlag() && !splitName.IsCombinationFlag() && !splitName.IsInvalid())
                {
                    _elementNameBuilder.Append('*');
                }
            }
        }

        ReplaceElementName(unit);

        // The order of these branches matters. Too many jumps always invalidates.
        // NoHighestBaseValue invalidates only under InvalidateStrict and also counts budget
        // overruns. Otherwise, all-double combinations longer than the double allowance go to
        // base-value marking, and strict mode checks only conditions and permitted jumps.
        if (jumps > _maxJumps)
        {
            unit.MarkAsInvalid();
        }
        else if (_checkType.HasFlag(CheckTypeJumpCombination.NoHighestBaseValue))
        {
            if (_checkTypeJumpBox.HasFlag(JumpBox.CheckTypeJumpBox.InvalidateStrict))
            {
                if (!checkConditions || !checkSingleJumps || !validation)
                {
                    unit.MarkAsInvalid();
                }
            }
        }
        else
        {
            if (maxAllowedElementCount > maxAllowedDoubleJumps && AllowedElementCountAreDoubleJumps(splitNames, maxAllowedElementCount))
            {
                ComboJumpWithHighestBaseValue(unit, maxAllowedElementCount, maxAllowedDoubleJumps);
            }
            else if (_checkTypeJumpBox.HasFlag(JumpBox.CheckTypeJumpBox.InvalidateStrict))
            {
                if (!checkConditions || !checkSingleJumps)
                {
                    unit.MarkAsInvalid();
                }
            }
        }

        // Any jump sequence or combination counts as a match, even when the unit was invalidated
        // above.
        return true;
    }

    /// <summary>
    /// True when the name has at least maxAllowedElementCount parts and TypeFinder reports 2
    /// revolutions for each of the first that many; later parts are not checked.
    /// </summary>
    private bool AllowedElementCountAreDoubleJumps(IReadOnlyList<string> splitNames, int maxAllowedElementCount)
    {
        if (splitNames.Count < maxAllowedElementCount)
        {
            return false;
        }

        for (var i = 0; i < maxAllowedElementCount; i++)
        {
            var splitName = splitNames[i];
            if (TypeFinder.GetRevolution(splitName) != 2)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true, so the part is counted, unless EulerNotBeCounted is set and the part has an
    /// Euler.
    /// </summary>
    private bool CheckEulerBeNotCounted(string abbreviation)
    {
        return !_checkTypeJumpBox.HasFlag(JumpBox.CheckTypeJumpBox.EulerNotBeCounted) || !abbreviation.HasEuler();
    }

    /// <summary>
    /// Works on the already rebuilt name. The first maxAllowedElementCount parts pass through
    /// RemoveInvalidSigns and are ranked by base value; the rest keep their text. Keys hold the
    /// original positions so the final OrderBy restores the written order.
    /// </summary>
    private void ComboJumpWithHighestBaseValue(Unit unit, int maxAllowedElementCount, int maxAllowedDoubleJumps)
    {
        var splittedElementName = unit.ElementName.Split('+');
        var splittedJumpCombination = new List<KeyValuePair<int, string>>();
        var jumpSequences = new List<KeyValuePair<int, string>>();
        foreach (var jump in splittedElementName)
        {
            if (splittedJumpCombination.Count < maxAllowedElementCount)
            {
                splittedJumpCombination.Add(new KeyValuePair<int, string>(splittedJumpCombination.Count, jump.RemoveInvalidSigns()));
            }
            else
            {
                jumpSequences.Add(new KeyValuePair<int, string>(maxAllowedElementCount + jumpSequences.Count, jump));
            }
        }

        // Before Year2021, error marks are removed before the cache lookup. An element not found
        // gives a null base value, which sorts last in descending order. Ties keep their order
        // because LINQ ordering is stable.
        var pickedJumps = splittedJumpCombination
            .OrderByDescending(
                pair => ElementCache.FindElement(_validationYear < ValidationYear.Year2021 ? NameFinder.RemoveErrorMarks(pair.Value) : pair.Value, ElementGroup.AllSinglesPairs)?.BaseValue)
            .ToList();

        // Only the top maxAllowedDoubleJumps ranked parts stay unmarked. E.g. with an allowance of
        // 2 and "2A+2T+2Lo" ranked 2A, 2Lo, 2T by the cache, the result is "2A+2T*+2Lo". An
        // allowance of 0 stars every ranked part.
        for (var i = 0; i < pickedJumps.Count; i++)
        {
            if (i + 1 > maxAllowedDoubleJumps)
            {
                pickedJumps[i] = new KeyValuePair<int, string>(pickedJumps[i].Key, pickedJumps[i].Value + "*");
            }
        }

        pickedJumps.AddRange(jumpSequences);

        pickedJumps = pickedJumps.OrderBy(
            pair => pair.Key).ToList();

        var className = new StringBuilder();
        foreach (var pickedJump in pickedJumps)
        {
            className.Append(pickedJump.Value);
            className.Append('+');
        }

        unit.ElementName = className.ToString().TrimEnd('+');
    }

    /// <summary>
    /// Index 1 holds the double-jump budget; a shorter array gives zero.
    /// </summary>
    private int GetMaxAllowedDoubleJumps()
    {
        if (_revolutionsWhichCanBeDone.Length < 2)
        {
            return 0;
        }

        return _revolutionsWhichCanBeDone[1];
    }

    /// <summary>
    /// Matching is by substring. With no rules every part is permitted. With IsNot, a part must
    /// contain none of the rules; otherwise it must contain at least one.
    /// </summary>
    private bool IsPermittedJump(string splitName)
    {
        if (_orRules.Count <= 0)
        {
            return true;
        }

        if (_checkTypeCaseCombination.HasFlag(CheckTypeCaseCombination.IsNot))
        {
            return _orRules.All(s => !splitName.Contains(s));
        }

        if (_orRules.Any(splitName.Contains))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    ///     Check permitted revolutions, Sequence and Combinations
    /// </summary>
    /// <param name="splitName">Jump Symbol like "2Lo"</param>
    /// <returns>
    ///     true  : revolutions are greater than allowed in Rule
    ///     false : revolutions are not greater than allowed in Rule
    /// </returns>
    private bool IsRevolutionCountAllowedFor(string splitName)
    {
        _elementNameBuilder.Append(splitName);
        if (splitName.IsRepetitionFlag())
        {
            return false;
        }

        if (splitName.IsCombinationFlag() || splitName.IsSequenceFlag()) // Is a Combination or Sequence in a Combination
        {
            _wasComboOrSequence = true;
            return false;
        }

        // A result below 1 uses slot 0, so a part without revolutions spends a single-jump slot.
        var revolutions = TypeFinder.GetRevolution(splitName);
        var index = 0;
        if (revolutions < 1)
        {
            revolutions = 0;
        }
        else
        {
            index = revolutions - 1;
        }

        // A jump with more revolutions than the array has slots is over budget without spending
        // anything, e.g. a 4-revolution jump against a three-slot array.
        if (_revolutionsWhichCanBeDone.Length < revolutions)
        {
            return true;
        }

        // The slot goes negative on overuse; e.g. a slot value of 1 accepts one jump, and the
        // second makes it -1 and reports over budget.
        _revolutionsWhichCanBeDone[index]--;
        return _revolutionsWhichCanBeDone[index] < 0;
    }

    private void ReplaceElementName(Unit unit)
    {
        // Split and join on '+' give back the same text, so the name differs, and is written back,
        // only when a star was added.
        if (string.CompareOrdinal(unit.ElementName, _elementNameBuilder.ToString()) != 0)
        {
            unit.ElementName = _elementNameBuilder.ToString();
        }
    }
}
