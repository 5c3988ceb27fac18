namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

/// <summary>
/// A special rule that an edge element box applies to its elements.
/// </summary>
public interface IEdgeElementSpecialValidationRule : ISpecialValidationRule
{
}
