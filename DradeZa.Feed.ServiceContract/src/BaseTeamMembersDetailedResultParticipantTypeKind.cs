namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Mirrors BaseDetailedResultParticipantTypeKind value for value. Changing one without the
    /// other breaks casts between them.
    /// </summary>
    public enum BaseTeamMembersDetailedResultParticipantTypeKind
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
