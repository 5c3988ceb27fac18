namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Provides the requirements to represent a code.
/// </summary>
public interface ICode
{
    /// <summary>
    /// Gets the code.
    /// </summary>
    string Code { get; }

    /// <summary>
    /// Gets a value indicating whether the code is a wildcard.
    /// </summary>
    bool IsWildcard { get; }
}
