/*
 * Matches units against a list of alternative name patterns, in either a jump mode or a no-jump
 * mode chosen at construction. ValidateRule is the single-use check run through the base class,
 * ValidateRequiredRule checks required jump kinds, and ValidateSimple reports which pattern
 * matched. NameFinder and TypeFinder must be set for the jump paths.
 */
using System;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

public class Or : SpecialValidationRule, IJumpSpecialValidationRule, IDanceLiftSpecialValidationRule, ICombinationLadyManSpecialValidationRule, IEdgeElementSpecialValidationRule
{
    private readonly bool _noJumps;
    private readonly string[] _orRules;

    public Or(string[] orRules, bool isRequired = false)
    {
        _orRules = orRules;
        IsRequired = isRequired;
        _noJumps = false;
    }

    public Or(string[] orRules, bool noJumps, bool isRequired = false)
    {
        _orRules = orRules;
        IsRequired = isRequired;
        _noJumps = noJumps;
    }

    public bool IsRequired { get; }
    public INameFinder NameFinder { get; set; }
    public ITypeFinder TypeFinder { get; set; }

    public bool ValidateRequiredRule(Unit unit, bool isRuleFound)
    {
        if (_noJumps)
        {
            return false;
        }

        if (!IsRequired)
        {
            return false;
        }

        var elementName = NameFinder.RemoveErrorMarks(unit.ElementName);
        elementName = NameFinder.GetNameWithoutRevolution(elementName);

        if (string.IsNullOrEmpty(elementName))
        {
            return false;
        }

        // Matches when the element's jump kind is a substring of some rule. IsValidated is set
        // only when no other rule was found, but true is returned either way.
        if (!_orRules.Any(s => s.Contains(elementName)))
        {
            return false;
        }

        if (!isRuleFound)
        {
            IsValidated = true;
        }

        return true;
    }

    public override bool ValidateRule(Unit unit)
    {
        if (_noJumps)
        {
            // In no-jump mode a prefix match is enough, and combinations are not rejected.
            return _orRules.Any(unit.ElementName.StartsWith);
        }

        // In jump mode any '+' outside the key points marks a combination, which never matches.
        if (unit.ElementName.RemoveKeyPoints().Contains('+'))
        {
            return false;
        }

        if (_orRules.Any(unit.ElementName.StartsWith))
        {
            return true;
        }

        // Falls back to the revolution count: a rule "2" matches any element that TypeFinder
        // reports as 2 revolutions, even if its name does not start with "2".
        var revolutions = TypeFinder.GetRevolution(unit.ElementName);
        return _orRules.Any(revolutions.ToString().StartsWith);
    }

    public bool ValidateSimple(Unit unit, ref string rule)
    {
        var jumpFits = false;
        foreach (var orRule in _orRules)
        {
            if (unit.ElementName.RemoveKeyPoints().Contains(orRule))
            {
                // rule is set before the IsValidated check, so it names the matching pattern even
                // when false is returned for an already validated rule.
                rule = orRule;
                jumpFits = true;
                break;
            }
        }

        if (!jumpFits)
        {
            return false;
        }

        if (IsValidated)
        {
            return false;
        }

        IsValidated = true;
        return true;
    }
}
