namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

/// <summary>
/// A special rule that a spin box applies to its spins.
/// </summary>
public interface ISpinSpecialValidationRule : ISpecialValidationRule
{
}
