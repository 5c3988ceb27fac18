namespace DradeZa.Feed.Infrastructure.Interfaces;


/// <summary>
/// Provides the attributes of a single member execution step.
/// </summary>
public interface IMemberExecutionStep : IExecutionStep
{
    /// <summary>
    /// Gets the member name.
    /// </summary>
    string MemberName { get; }

    /// <summary>
    /// Gets the value.
    /// </summary>
    object Value { get; }
}
