/*
 * Accepts a jump sequence whose second or third part is a jump containing one of the configured
 * patterns; the comparison is done in upper case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

public class JumpSequence : SpecialValidationRule, IJumpSpecialValidationRule
{
    private readonly JumpBox.CheckTypeJumpBox _checkTypeJumpBox;
    private readonly IList<string> _conditions;

    public JumpSequence(IEnumerable<string> condition, JumpBox.CheckTypeJumpBox checkTypeJumpBox = JumpBox.CheckTypeJumpBox.None)
    {
        _conditions = new List<string>(condition);
        _checkTypeJumpBox = checkTypeJumpBox;
    }

    public override bool ValidateRule(Unit unit)
    {
        // The sequence flag is removed before splitting, and with EulerNotBeCounted any Euler is
        // removed as well.
        var elementName = unit.ElementName.ToUpper().RemoveJumpSequenceFlag();

        if (_checkTypeJumpBox.HasFlag(JumpBox.CheckTypeJumpBox.EulerNotBeCounted))
        {
            elementName = elementName.RemoveEuler();
        }

        var splitName = elementName.Split('+');
        // The first part is never checked, and with no conditions the result is false.
        foreach (var rule in _conditions)
        {
            if (splitName.Length >= 2 && splitName[1].IsJump() && splitName[1].Contains(rule.ToUpper()))
            {
                return true;
            }

            if (splitName.Length >= 3 && splitName[2].IsJump() && splitName[2].Contains(rule.ToUpper()))
            {
                return true;
            }
        }

        return false;
    }
}
