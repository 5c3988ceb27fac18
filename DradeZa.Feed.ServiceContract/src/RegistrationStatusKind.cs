namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Kind of RegistrationStatus
    /// </summary>
    public enum RegistrationStatusKind
    {
        /// <summary>
        /// UNDEFINED
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// ACTIVE
        /// </summary>
        ACTIVE = 1,

        /// <summary>
        /// RESERVE
        /// </summary>
        RESERVE = 2,

        /// <summary>
        /// WITHDRAWN
        /// </summary>
        WITHDRAWN = 3,

        /// <summary>
        /// FORFEIT
        /// </summary>
        FORFEIT = 4,

        /// <summary>
        /// ENTERED
        /// </summary>
        ENTERED = 5,

        /// <summary>
        /// CONFIRMED
        /// </summary>
        CONFIRMED = 6,

        /// <summary>
        /// DISQUALIFIED
        /// </summary>
        DISQUALIFIED = 7,

        /// <summary>
        /// SUSPENDED
        /// </summary>
        SUSPENDED = 8,

        /// <summary>
        /// NOT_DRESSED
        /// </summary>
        NOT_DRESSED = 9,

        /// <summary>
        /// LATE_ATHLETE_REPLACEMENT
        /// </summary>
        LATE_ATHLETE_REPLACEMENT = 10
    }
}
