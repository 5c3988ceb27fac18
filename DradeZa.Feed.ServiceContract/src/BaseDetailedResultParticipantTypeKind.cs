namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Same names and values as BaseTeamMembersDetailedResultParticipantTypeKind, but a distinct
    /// type, so converting needs a cast.
    /// </summary>
    public enum BaseDetailedResultParticipantTypeKind
    {
        /// <summary>
        /// Undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Athlete
        /// </summary>
        ATHLETE = 1,

        /// <summary>
        /// Team
        /// </summary>
        TEAM = 2,

        /// <summary>
        /// Team Official
        /// </summary>
        TEAMOFFICIAL = 3,

        /// <summary>
        /// Guide
        /// </summary>
        GUIDE = 4
    }
}
