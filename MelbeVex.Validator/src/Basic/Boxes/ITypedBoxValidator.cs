namespace MelbeVex.Validator.Basic.Boxes;

/// <summary>
/// A box that takes the elements of one element type.
/// </summary>
public interface ITypedBoxValidator : IBoxValidator
{
}
