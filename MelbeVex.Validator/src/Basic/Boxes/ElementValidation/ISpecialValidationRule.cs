/*
 * Declares a validation check run on a performance Unit, plus an IsValidated flag.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation
{
    public interface ISpecialValidationRule
    {
        bool IsValidated { get; }
        bool Validate(Unit unit);
    }
}
