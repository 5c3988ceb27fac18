/*
 * Validates an IEvent and throws from EnsureThat on the first failed check: the event must exist,
 * Tournament and CompetitionCode must not be null or whitespace, and Season must lie within 1930
 * to 2050.
 */
using EnsureThat;

namespace DradeZa.Feed.Infrastructure.Interfaces
{
    public static class EventExtensions
    {
        public static void Validate(this IEvent @event)
        {
            // This null check must run first because each later check dereferences the event.
            Ensure.That(@event, nameof(@event), opt => opt.WithMessage("eventContext must define the event_ property.")).IsNotNull();
            Ensure.That(@event.Tournament, nameof(@event.Tournament), opt => opt.WithMessage("eventContext must define the event_ property including the Tournament.")).IsNotNullOrWhiteSpace();
            Ensure.That(@event.CompetitionCode, nameof(@event.CompetitionCode), opt => opt.WithMessage("eventContext must define the event_ property including the CompetitionCode.")).IsNotNullOrWhiteSpace();
            Ensure.That(@event.Season, nameof(@event.Season), opt => opt.WithMessage("eventContext must define the event_ property including the Season.")).IsInRange(1930, 2050);
        }
    }
}
