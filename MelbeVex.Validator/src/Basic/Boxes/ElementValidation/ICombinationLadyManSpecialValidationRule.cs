namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

/// <summary>
/// A special rule that a lady/man combination box applies to its elements.
/// </summary>
public interface ICombinationLadyManSpecialValidationRule : ISpecialValidationRule
{
}
