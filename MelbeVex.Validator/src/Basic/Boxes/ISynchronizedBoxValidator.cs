namespace MelbeVex.Validator.Basic.Boxes;

/// <summary>
/// A box that takes the synchronized skating elements of one element type.
/// </summary>
public interface ISynchronizedBoxValidator : IBoxValidator
{
}
