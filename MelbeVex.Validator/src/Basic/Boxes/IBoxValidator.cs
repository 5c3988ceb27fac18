/*
 * The single validation entry point that box validators implement for a unit.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes;

public interface IBoxValidator
{
    bool Validate(Unit unit);
}
