namespace MelbeVex.Validator.Basic.Boxes;

/// <summary>
/// The box for edge elements.
/// </summary>
public interface IEdgeElementBoxValidator : IBoxValidator
{
}
