namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Provides the capabilities to handle initializations. Note: A subscriber may not consolidate initialized and use the subscriber right away,
/// as some initialization might be asynchronous. 
/// </summary>
public interface IInitializable
{
    /// <summary>
    /// Returns true in case the initialization was successfully taking place, otherwise false.
    /// </summary>
    bool Initialized { get; }
}
