/*
 * Verification rule source; Isu is 0, so a default-initialized value selects Isu, not None.
 */
namespace MelbeVex.Infrastructure.DomainModel.Competition;

public enum VerificationRule
{
    Isu = 0,
    None = 1,
    Custom = 2,
}
