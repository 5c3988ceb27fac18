namespace DradeZa.Feed.Infrastructure.Interfaces;


/// <summary>
/// Provides the attributes of a constant execution step.
/// </summary>
public interface IConstantExecutionStep : IExecutionStep
{
    /// <summary>
    /// Gets the constant value.
    /// </summary>
    object Value { get; }
}
