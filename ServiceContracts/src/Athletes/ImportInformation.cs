/*
 * Choices for what an import covers; each member has an explicit value, and no member takes 10.
 */
namespace ServiceContracts.Athletes
{
    public enum ImportInformation
    {
        PersonCompetitor = 0,
        PlannedElements = 1,
        Music = 2,
        Coaches = 3,
        OnlyAddNewInformation = 4,
        Statistics = 5,
        SkatingArchive = 6,
        SkatingArchiveSeasonBest = 7,
        CustomParameter = 8,
        CustomVerification = 9,
        Complete = 11,
        CustomSetup = 12,
        /// <summary>
        /// None is 13, not 0, so a default value means PersonCompetitor.
        /// </summary>
        None = 13
    }
}
