/*
 * Tracks jump elements across a program and decides whether each one stays within repetition and
 * sequence limits. Subclasses record jumps with SaveElementAsAlreadyPerformed and
 * SaveElementTypesAsAlreadyPerformed, and CheckRepetitionFlags reads those per-name tallies back.
 * CheckRepetitionRules draws down counters stored on the shared rule objects, so results depend on
 * the order in which units are validated, and this state persists between calls on one instance.
 * NameFinder and TypeFinder must be assigned before CheckRepetitionRules runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes;

public abstract class JumpBox : BoxValidator
{
    public int JumpCount { get; set; }

    [Flags]
    public enum CheckTypeJumpBox
    {
        None = 0,
        InvalidateStrict = 1,
        EulerNotBeCounted = 2
    }

    private readonly CheckTypeJumpBox _checkTypeJumpBox;
    /// <summary>
    /// Keyed by exact element name; each ElementCount keeps solo, combination and total tallies
    /// that CheckRepetitionFlags compares against flag thresholds.
    /// </summary>
    protected readonly IDictionary<string, ElementCount> AlreadyPerformedJumps;
    protected readonly IDictionary<string, ElementCount> AlreadyPerformedJumpTypes;
    protected readonly IList<IJumpRepetitionRule> JumpRepetitionRules;
    /// <summary>
    /// Holds int.MinValue to switch sequence checking off in ValidateJumpSequence; otherwise it is
    /// the number of sequences still allowed, and it goes negative on a repeat.
    /// </summary>
    protected int SequenceCount;
    protected bool SequenceFound;
    protected bool SequenceRepeated;
    protected int EulerCount;
    protected bool EulerInComboFound;
    protected ValidationYear ValidationYear;

    public INameFinder NameFinder { get; set; }
    public ITypeFinder TypeFinder { get; set; }

    protected JumpBox()
    {
        AlreadyPerformedJumps = new Dictionary<string, ElementCount>();
        AlreadyPerformedJumpTypes = new Dictionary<string, ElementCount>();
    }

    /// <summary>
    /// Only this constructor sets JumpRepetitionRules, and CheckRepetitionRules reads its Count, so
    /// a box built with the parameterless constructor must not reach that method. The list is
    /// copied, but the rule objects in it are shared and get modified.
    /// </summary>
    protected JumpBox(IEnumerable<IJumpRepetitionRule> jumpRepetitionRules, CheckTypeJumpBox checkTypeJumpBox) : this()
    {
        JumpRepetitionRules = new List<IJumpRepetitionRule>(jumpRepetitionRules);
        _checkTypeJumpBox = checkTypeJumpBox;
    }

    protected bool CheckMaxJumpRules(Unit unit)
    {
        if (unit.ElementName.IsJumpCombination() || unit.ElementName.IsJumpSequence())
        {
            return CheckMaxCombinationRules();
        }
        return CheckMaxSoloRules(unit);
    }

    /// <summary>
    /// Returns true as soon as any flag's tally reaches its FlagStartFrom threshold. Combo flags
    /// apply only to combos or sequences, Solo flags only to solo jumps, and Both reads the total.
    /// A flag whose level does not apply compares 0, so a threshold of 0 or less fires anyway. When
    /// a level applies, the name must already be in AlreadyPerformedJumps, or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    protected bool CheckRepetitionFlags(string nameWithoutErrorMarks, bool isComboOrSequence, IEnumerable<JumpRepetitionFlag> jumpRepetitionFlags)
    {
        foreach (var jumpRepetitionFlag in jumpRepetitionFlags)
        {
            var timesFlagValue = 0;
            if (isComboOrSequence && jumpRepetitionFlag.FlagElementLevel == ElementLevel.Combo)
            {
                timesFlagValue = AlreadyPerformedJumps[nameWithoutErrorMarks].TimesCombination;
            }
            else if (!isComboOrSequence && jumpRepetitionFlag.FlagElementLevel == ElementLevel.Solo)
            {
                timesFlagValue = AlreadyPerformedJumps[nameWithoutErrorMarks].TimesSolo;
            }
            else if (jumpRepetitionFlag.FlagElementLevel == ElementLevel.Both)
            {
                timesFlagValue = AlreadyPerformedJumps[nameWithoutErrorMarks].Times;
            }

            if (timesFlagValue >= jumpRepetitionFlag.FlagStartFrom)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Item1 says whether some rule allows the jump and Item2 whether a repetition flag fired. A
    /// rule applies when its level matches and its Condition is empty or contains the name without
    /// revolution. The first applicable rule with a positive allowance for this revolution is
    /// charged, and the charge is kept.
    /// </summary>
    protected Tuple<bool, bool> CheckRepetitionRules(string nameWithoutErrorMarks, bool isComboOrSequence)
    {
        var revolution = TypeFinder.GetRevolution(nameWithoutErrorMarks);
        var nameWithoutRevolution = NameFinder.GetNameWithoutRevolution(nameWithoutErrorMarks);
        var maxLevelReached = false;

        if (JumpRepetitionRules.Count <= 0)
        {
            return new Tuple<bool, bool>(true, false);
        }

        foreach (var repetitionRule in JumpRepetitionRules)
        {
            if (!((isComboOrSequence && repetitionRule.ElementLevel.HasFlag(ElementLevel.Combo)) ||
                    (!isComboOrSequence && repetitionRule.ElementLevel.HasFlag(ElementLevel.Solo))))
            {
                continue;
            }

            if (!repetitionRule.Condition.Contains(nameWithoutRevolution) && repetitionRule.Condition.Count > 0)
            {
                continue;
            }

            var maxLevelCount = repetitionRule.RevolutionCount[revolution];
            // A negative allowance charges nothing; it only makes the fallback result true when no
            // later rule accepts the jump.
            if (maxLevelCount < 0)
            {
                maxLevelReached = true;
            }
            else if (maxLevelCount > 0)
            {
                // Both counters drop even when the rule then rejects the jump. Example:
                // RevolutionCount[3] = 2 and MaxCount = 1 accept the first jump with revolution 3
                // and leave 1 and 0. A second such jump leaves 0 and -1, so this rule stops
                // accepting, and without another accepting rule the result is (false, false).
                repetitionRule.RevolutionCount[revolution]--;
                repetitionRule.MaxCount--;
                var revolutionCountLeft = repetitionRule.RevolutionCount[revolution] >= 0;
                var maxCountLeft = repetitionRule.MaxCount >= 0;
                if (revolutionCountLeft && maxCountLeft)
                {
                    // FlagElementLevel and FlagStartFrom are parallel lists paired by index.
                    var jumpRepetitionFlags = repetitionRule.FlagElementLevel.Select((t, i) => new JumpRepetitionFlag(t, repetitionRule.FlagStartFrom[i])).ToList();
                    var flagIsTooOften = CheckRepetitionFlags(nameWithoutErrorMarks, isComboOrSequence, jumpRepetitionFlags);
                    return new Tuple<bool, bool>(true, flagIsTooOften);
                }
            }
        }

        return new Tuple<bool, bool>(maxLevelReached, false);
    }

    protected override bool IsBoxResponsibleForValidating(Unit unit)
    {
        return !unit.ElementName.IsThrow() && IsJumpElement(unit);
    }

    /// <summary>
    /// A name's first sighting creates its counter from elementIn, and later sightings increment
    /// it. CheckRepetitionFlags looks names up without error marks, so names must be saved in that
    /// same form for repeats to match.
    /// </summary>
    protected void SaveElementAsAlreadyPerformed(string elementName, ElementIn elementIn)
    {
        ElementCount elementCount;
        if (AlreadyPerformedJumps.TryGetValue(elementName, out elementCount))
        {
            elementCount.CountUp(elementIn);
            return;
        }
        AlreadyPerformedJumps.Add(elementName, new ElementCount(elementIn));
    }

    /// <summary>
    /// Uses the same counting scheme, kept in a separate dictionary so that types are tallied
    /// independently of full names.
    /// </summary>
    protected void SaveElementTypesAsAlreadyPerformed(string elementName, ElementIn elementIn)
    {
        ElementCount elementCount;
        if (AlreadyPerformedJumpTypes.TryGetValue(elementName, out elementCount))
        {
            elementCount.CountUp(elementIn);
            return;
        }
        AlreadyPerformedJumpTypes.Add(elementName, new ElementCount(elementIn));
    }

    /// <summary>
    /// Sequence limits apply only from Year1617 on, only to names carrying the sequence flag, and
    /// not at all while SequenceCount holds int.MinValue.
    /// </summary>
    protected bool ValidateJumpSequence(Unit unit)
    {
        if (ValidationYear < ValidationYear.Year1617)
        {
            return true;
        }

        if (!unit.ElementName.HasSequenceFlag())
        {
            return true;
        }

        if (SequenceCount == int.MinValue)
        {
            return true;
        }

        // Example: with SequenceCount = 1, the first sequence leaves 0 and is checked against the
        // rules. The second leaves -1, sets SequenceRepeated and returns false without running any
        // rule.
        SequenceFound = true;
        SequenceCount--;

        if (SequenceCount < 0)
        {
            SequenceRepeated = true;
        }

        var jumpSequences = SpecialValidationRules.ToList().FindAll(rule => rule is JumpSequence).Cast<JumpSequence>().ToList();

        // If no JumpSequence rules are configured, a default one is built with this box's check
        // type.
        if (jumpSequences.Count <= 0)
        {
            jumpSequences.Add(new JumpSequence(["A"], _checkTypeJumpBox));
        }

        return SequenceCount >= 0 && jumpSequences.Any(jumpSequence => jumpSequence.Validate(unit));
    }

    private static bool IsJumpElement(Unit unit)
    {
        return unit.ElementName.IsJumpElement();
    }
}
