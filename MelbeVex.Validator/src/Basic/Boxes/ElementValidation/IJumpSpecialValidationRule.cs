namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

/// <summary>
/// A special rule that a jump box applies to its jumps.
/// </summary>
public interface IJumpSpecialValidationRule : ISpecialValidationRule
{
}
