namespace MelbeVex.Validator.Basic.Boxes;

/// <summary>
/// The jump box of a free segment.
/// </summary>
public interface IFreeJumpBoxValidator : IJumpBoxValidator
{
}
