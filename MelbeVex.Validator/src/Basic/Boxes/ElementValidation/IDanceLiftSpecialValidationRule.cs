namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

/// <summary>
/// A special rule that a dance lift box applies to its lifts.
/// </summary>
public interface IDanceLiftSpecialValidationRule : ISpecialValidationRule
{
}
