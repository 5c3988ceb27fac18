/*
 * Accreditation states with explicit values 0 to 14, so each member keeps its number even if the
 * members are reordered.
 */
namespace MelbeVex.Infrastructure.DomainModel.Competition;

public enum AccreditationStatus
{
    Active = 0,
    Canceled = 1,
    NotParticipating = 2,
    Historical = 3,
    Entered = 4,
    Confirmed = 5,
    LongList = 6,
    EligibleForLar = 7,
    Withdrawn = 8,
    R = 9,
    Deleted = 10,
    InProgress = 11,
    Invited = 12,
    TechnicalOfficial = 13,
    Disqualified = 14,
}
