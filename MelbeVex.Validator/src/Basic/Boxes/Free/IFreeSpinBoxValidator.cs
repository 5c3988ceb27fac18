namespace MelbeVex.Validator.Basic.Boxes;

/// <summary>
/// The spin box of a free segment.
/// </summary>
public interface IFreeSpinBoxValidator : ISpinBoxValidator
{
}
