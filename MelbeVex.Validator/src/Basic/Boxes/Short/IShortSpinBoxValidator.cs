namespace MelbeVex.Validator.Basic.Boxes;

/// <summary>
/// The spin box of a short segment.
/// </summary>
public interface IShortSpinBoxValidator : ISpinBoxValidator
{
}
