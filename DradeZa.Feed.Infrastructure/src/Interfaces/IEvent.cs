namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Provides the requirements to represent an event.
/// </summary>
public interface IEvent : ICode
{
    /// <summary>
    /// Gets the season.
    /// </summary>
    int Season { get; set; }

    /// <summary>
    /// Gets the tournament description.
    /// </summary>
    string Tournament { get; set; }

    /// <summary>
    /// Gets the Warehouse Code, which is associated with the event.
    /// </summary>
    string CompetitionCode { get; set; }
}
