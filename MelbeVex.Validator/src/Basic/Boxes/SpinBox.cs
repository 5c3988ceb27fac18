/*
 * Validates single spin elements. The RequiredChangeOfFoot and RequiredFlyEntrance counters are
 * used up as matching spins arrive. CheckSpinRules searches for a way to give every performed
 * element not marked in ElementInvalid its own spin rule. ElementInvalid is indexed in parallel
 * with the performed element list. The counters and the rules' IsValidated flags carry over
 * between calls.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes;

public abstract class SpinBox : BoxValidator
{
    protected IList<bool> ElementInvalid { get; set; } = new List<bool>();

    protected IList<ISpinSpecialValidationRule> SpinRules { get; set; } = new List<ISpinSpecialValidationRule>();

    protected int RequiredChangeOfFoot;
    protected int RequiredFlyEntrance;

    /// <summary>
    /// A change-of-foot spin uses up one required unit and passes; any other spin passes only if
    /// count has reached the remaining requirement. Example: with RequiredChangeOfFoot = 1, another
    /// spin with count 0 fails, while a change-of-foot spin drops the counter to 0, after which
    /// every call passes.
    /// </summary>
    protected bool CheckRequiredChangeOfFoot(string abbreviationName, int count)
    {
        if (RequiredChangeOfFoot <= 0)
        {
            return true;
        }

        if (!ElementExtension.CheckSpinChangeOfFoot(abbreviationName))
        {
            return count >= RequiredChangeOfFoot;
        }

        RequiredChangeOfFoot--;
        return true;
    }

    /// <summary>
    /// Follows the same scheme as CheckRequiredChangeOfFoot, driven by RequiredFlyEntrance and
    /// CheckSpinFly.
    /// </summary>
    protected bool CheckRequiredFly(string abbreviationName, int count)
    {
        if (RequiredFlyEntrance <= 0)
        {
            return true;
        }

        if (!ElementExtension.CheckSpinFly(abbreviationName))
        {
            return count >= RequiredFlyEntrance;
        }

        RequiredFlyEntrance--;
        return true;
    }

    /// <summary>
    /// Backtracking search: each valid element takes the first free rule at or after spinIndex, and
    /// the scan for the next element starts again from rule 0. Every entry in SpinRules must be a
    /// Spin, or Cast throws InvalidCastException.
    /// </summary>
    protected bool CheckSpinRules(IList<string> performedElements)
    {
        var result = false;
        var spinIndex = 0;
        var performElementIndex = 0;
        var spinsToPerform = new List<int>();

        var spinRules = SpinRules.Cast<Spin>().ToList();
        foreach (var spin in spinRules)
        {
            spin.IsValidated = false;
        }

        var maxSpinRuleIndex = spinRules.Count;
        var loop = true;

        while (loop)
        {
            performElementIndex += GetNextInvalidElementCount(performElementIndex);

            var element = performedElements[performElementIndex];
            var unit = new Unit { ElementName = element };
            var isRuleFound = false;

            for (var i = spinIndex; i < maxSpinRuleIndex; i++)
            {
                var rule = spinRules[i];

                if (rule.IsValidated || !rule.Validate(unit))
                {
                    continue;
                }

                isRuleFound = true;
                spinsToPerform.Add(i);

                spinIndex = 0;
                performElementIndex++;
                break;
            }

            // At a dead end, the search steps back to the previous valid element, releases the
            // rule that element held and retries it from the next rule. Example: if A took R0, now
            // marked validated, and B fits only R0, B fails; A is then retried from R1, which
            // frees R0 for B.
            if (!isRuleFound)
            {
                if (performElementIndex > 0)
                {
                    performElementIndex--;
                    performElementIndex -= GetPreviousInvalidElementCount(performElementIndex);

                    if (performElementIndex < 0)
                    {
                        loop = false;
                    }

                    if (spinsToPerform.Count > 0)
                    {
                        spinIndex = spinsToPerform.Last();
                        spinRules[spinIndex].IsValidated = false;
                        spinsToPerform.Remove(spinsToPerform.Last());
                    }

                    spinIndex++;
                }
                else
                {
                    loop = false;
                }
                // The search gives up once the first element has no rules left to try.
                if (spinIndex >= maxSpinRuleIndex && performElementIndex <= 0)
                {
                    loop = false;
                }
            }

            // Reaching the end of the list means every element found a rule.
            if (performElementIndex >= performedElements.Count)
            {
                result = true;
                loop = false;
            }
        }

        return result;
    }

    protected override bool IsBoxResponsibleForValidating(Unit unit)
    {
        return unit.ElementName.Contains("Sp") && !unit.ElementName.StartsWith("P") && !unit.ElementName.StartsWith("Ch") && !unit.ElementName.Contains("+");
    }

    /// <summary>
    /// Counts consecutive invalid entries going forward from startIndex, so adding this count moves
    /// the index onto the next valid element.
    /// </summary>
    private int GetNextInvalidElementCount(int startIndex)
    {
        var invalidElementCount = 0;
        for (var i = startIndex; i < ElementInvalid.Count; i++)
        {
            if (!ElementInvalid[i])
            {
                break;
            }
            invalidElementCount++;
        }

        return invalidElementCount;
    }

    /// <summary>
    /// Counts consecutive invalid entries going backward from startIndex, including startIndex
    /// itself. LINQ Reverse builds a reversed copy, and reverseStartIndex maps the position into
    /// it: with 5 entries, startIndex 3 becomes 5 - 4 = 1 in the copy.
    /// </summary>
    private int GetPreviousInvalidElementCount(int startIndex)
    {
        var invalidElementCount = 0;
        var reverseStartIndex = ElementInvalid.Count - (startIndex + 1);
        var reverseElementInvalid = ElementInvalid.Reverse().ToList();
        for (var i = reverseStartIndex; i < reverseElementInvalid.Count; i++)
        {
            if (!reverseElementInvalid[i])
            {
                break;
            }
            invalidElementCount++;
        }

        return invalidElementCount;
    }
}
