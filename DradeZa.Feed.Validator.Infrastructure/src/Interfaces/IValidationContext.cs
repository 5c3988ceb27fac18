/*
 * Carries the staging, sport, discipline, event and venue strings that scope a validation.
 */
namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IValidationContext
    {
        string Staging { get; }

        string Sport { get; }

        string Discipline { get; }

        string Event { get; }

        string Venue { get; }
    }
}
