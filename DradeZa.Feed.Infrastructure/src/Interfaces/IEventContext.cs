namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// The context is related to the participant. It enables for a message owner to represent the staging, sport, discipline, event or venue and its instances.
/// </summary>
public interface IEventContext
{
    /// <summary>
    /// Staging domain.
    /// </summary>
    IStaging Staging { get; }

    /// <summary>
    /// Sport.
    /// </summary>
    ISport Sport { get; }

    /// <summary>
    /// Discipline.
    /// </summary>
    IDiscipline Discipline { get; }

    /// <summary>
    /// An event.
    /// </summary>
    IEvent Event { get; }

    /// <summary>
    /// A venue.
    /// </summary>
    IVenue Venue { get; }
}
