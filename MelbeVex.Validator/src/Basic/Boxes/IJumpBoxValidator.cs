/*
 * A box validator for jumps that also exposes a jump count and the special validation rules that
 * apply.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Basic.Boxes;

public interface IJumpBoxValidator : IBoxValidator
{
    int JumpCount { get; }
    IList<ISpecialValidationRule> SpecialValidationRules { get; }
}
