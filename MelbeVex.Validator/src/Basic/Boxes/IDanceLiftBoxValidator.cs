namespace MelbeVex.Validator.Basic.Boxes;

/// <summary>
/// The box for dance lifts.
/// </summary>
public interface IDanceLiftBoxValidator : IBoxValidator
{
}
