namespace MelbeVex.Validator.Basic.Boxes;

/// <summary>
/// The jump box of a short segment.
/// </summary>
public interface IShortJumpBoxValidator : IJumpBoxValidator
{
}
