/*
 * Base class for single-use rules. The first unit for which ValidateRule returns true marks the
 * rule as validated, and every later Validate call returns false.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

public abstract class SpecialValidationRule : ISpecialValidationRule
{
    public bool IsValidated { get; protected set; }

    public bool Validate(Unit unit)
    {
        if (IsValidated)
        {
            return false;
        }

        if (ValidateRule(unit))
        {
            IsValidated = true;
        }

        return IsValidated;
    }

    public abstract bool ValidateRule(Unit unit);
}
