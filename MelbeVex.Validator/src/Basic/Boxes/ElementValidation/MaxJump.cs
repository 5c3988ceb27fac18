/*
 * Accepts a single jump whose kind matches one of the rule patterns, with an optional limit on how
 * many units or distinct jumps it takes. ValidateRule checks the remaining count and sets
 * IsRevolutionValid as a side result. Callers then use SaveJumpAsAlreadyPerformedPerRule,
 * CheckDifferent and ReduceCount to track, per rule index, what was performed. NameFinder and
 * TypeFinder must be set before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

public class MaxJump : SpecialValidationRule, IJumpSpecialValidationRule
{
    private readonly string[] _orRules;
    /// <summary>
    /// For each rule index, how often each key was saved; CheckDifferent reads the number of
    /// distinct keys.
    /// </summary>
    private readonly IDictionary<int, IDictionary<string, int>> _performedJumpsPerRule;
    private int _maxCount;

    public MaxJump(
        string[] orRules,
        CheckTypeJump checkType = CheckTypeJump.None,
        bool isRequired = false,
        int maxCount = 0)
    {
        _orRules = orRules;
        CheckTypeMaxJump = checkType;
        IsRequired = isRequired;
        _performedJumpsPerRule = new Dictionary<int, IDictionary<string, int>>();
        // A maxCount of 0 means no limit.
        _maxCount = maxCount == 0 ? int.MaxValue : maxCount;
    }

    [Flags]
    public enum CheckTypeJump
    {
        None = 0,
        FirstJump = 1,
        DifferentNature = 2,
        Different = 4,
        VarietyBonus = 8
    }

    public bool IsRevolutionValid { get; private set; }
    public INameFinder NameFinder { get; set; }
    public ITypeFinder TypeFinder { get; set; }
    public CheckTypeJump CheckTypeMaxJump { get; }
    public bool IsRequired { get; }

    public bool CheckDifferent(int ruleIndex)
    {
        if (CheckTypeMaxJump.HasFlag(CheckTypeJump.DifferentNature) || CheckTypeMaxJump.HasFlag(CheckTypeJump.Different))
        {
            if (_maxCount > 0)
            {
                // The dictionary is indexed directly, so SaveJumpAsAlreadyPerformedPerRule must
                // have run for this ruleIndex first. E.g. with maxCount 2 and DifferentNature,
                // 2Lz, 3Lz and 3F leave two keys and the check passes; another jump kind makes
                // three and it fails.
                return _performedJumpsPerRule[ruleIndex].Count <= _maxCount;
            }
        }

        return true;
    }

    public void ReduceCount()
    {
        // With either Different flag the limit applies to distinct keys, so no count is spent per
        // unit.
        if (!CheckTypeMaxJump.HasFlag(CheckTypeJump.DifferentNature) && !CheckTypeMaxJump.HasFlag(CheckTypeJump.Different))
        {
            _maxCount--;
        }
    }

    public void SaveJumpAsAlreadyPerformedPerRule(int ruleIndex, Unit unit)
    {
        var elementName = unit.ElementName;
        var withoutErrorMarks = NameFinder.RemoveErrorMarks(elementName).RemoveInvalidSigns();
        var jumpElementNameWithoutRevolution = NameFinder.GetNameWithoutRevolution(withoutErrorMarks).RemoveInvalidSigns();

        // DifferentNature keys by jump kind, so "2Lz" and "3Lz" share a key; otherwise the raw
        // name without error marks is the key.
        var keyToSave = withoutErrorMarks;
        if (CheckTypeMaxJump.HasFlag(CheckTypeJump.DifferentNature))
        {
            keyToSave = jumpElementNameWithoutRevolution;
        }

        if (_performedJumpsPerRule.TryGetValue(ruleIndex, out var performedJumps))
        {
            if (performedJumps.ContainsKey(keyToSave))
            {
                performedJumps[keyToSave]++;
            }
            else
            {
                performedJumps.Add(keyToSave, 1);
            }
        }
        else
        {
            _performedJumpsPerRule.Add(ruleIndex, new Dictionary<string, int> { { keyToSave, 1 } });
        }
    }

    public override bool ValidateRule(Unit unit)
    {
        // Once ReduceCount has brought the count to 0 (e.g. after one call with maxCount 1), every
        // later unit is rejected.
        if (_maxCount <= 0)
        {
            return false;
        }

        // Becomes true if any rule has at least as many revolutions as the element; it does not
        // affect the return value.
        IsRevolutionValid = false;
        foreach (var rule in _orRules)
        {
            if (!IsRevolutionValid)
            {
                IsRevolutionValid = BaseRuleCompareRevolutionsWith(unit, rule);
            }
        }

        // True only for a name without '+' whose jump kind starts with some rule's kind; a rule
        // with no kind matches any single jump.
        return _orRules
            .Select(
                rule => new
                {
                    rule,
                    elementName = unit.ElementName
                })
            .Where(
                i =>
                    !i.elementName.Contains('+') &&
                    BaseRuleJumpTypeCorrectWith(
                        unit,
                        i.rule))
            .Select(i => i.rule).Any();
    }

    private bool BaseRuleCompareRevolutionsWith(Unit unit, string rule)
    {
        var ruleRevolutionCount = TypeFinder.GetRevolution(rule);
        var unitRevolutionCount = TypeFinder.GetRevolution(unit.ElementName);

        return ruleRevolutionCount >= unitRevolutionCount;
    }

    private bool BaseRuleJumpTypeCorrectWith(Unit unit, string rule)
    {
        var elementWithoutRevolution = NameFinder.GetNameWithoutRevolution(unit.ElementName);

        var ruleWithoutRevolution = NameFinder.GetNameWithoutRevolution(rule);

        //Check Jump, in case of eg.  
        //Rule  = 2Ls                         >  in case Jump "2Ls"
        //Value = "2Ls,3Lz,3F,3Lo,2A,...
        //otherwise Rule  = 1Lz             >  in case Jump "3Lz+2T"
        //Value = "2Ls,3Lz,3F,3Lo,2A,...
        return string.IsNullOrEmpty(ruleWithoutRevolution) || elementWithoutRevolution.StartsWith(ruleWithoutRevolution);
    }
}
