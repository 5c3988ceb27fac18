using DradeZa.Feed.Infrastructure.Interfaces;

namespace MelbeVex.TimingScoringFeed.Installer
{
    /// <summary>
    /// The staging, sport, discipline, event and (optionally) venue the feed participant and the
    /// importer work for.
    /// </summary>
    public class EventContext : IEventContext
    {
        public EventContext(IStaging staging, ISport sport, IDiscipline discipline, IEvent @event, IVenue venue = null)
        {
            Staging = staging;
            Sport = sport;
            Discipline = discipline;
            Event = @event;
            Venue = venue;
        }

        public IStaging Staging { get; }

        public ISport Sport { get; }

        public IDiscipline Discipline { get; }

        public IEvent Event { get; }

        public IVenue Venue { get; }
    }
}
