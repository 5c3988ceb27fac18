namespace DradeZa.Feed.Infrastructure.Exceptions;

/// <summary>
/// Defines the severity of an exception.
/// </summary>
public enum Severity
{
    /// <summary>
    /// Light: Action not executed, process can be continued without action.
    /// </summary>
    LIGHT,

    /// <summary>
    /// Moderate: Action not executed, process can be continued without action.
    /// </summary>
    MODERATE,

    /// <summary>
    /// Severe: Action not executed, but process can be continued.
    /// </summary>
    SEVERE,

    /// <summary>
    /// Exception: Action not executed, process must be terminated. 
    /// </summary>
    FATAL
}
