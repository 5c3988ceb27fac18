namespace MelbeVex.Validator.Basic.Boxes;

/// <summary>
/// The box for spins.
/// </summary>
public interface ISpinBoxValidator : IBoxValidator
{
}
