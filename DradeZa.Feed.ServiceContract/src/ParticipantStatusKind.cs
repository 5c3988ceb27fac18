namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Values are explicit and not in lifecycle order, for example ACTIVE is 3 and ENTERED is 6.
    /// </summary>
    public enum ParticipantStatusKind
    {
        /// <summary>
        /// UNDEFINED
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// SUSPENDED
        /// </summary>
        SUSPENDED = 1,

        /// <summary>
        /// DISQUALIFIED
        /// </summary>
        DISQUALIFIED = 2,

        /// <summary>
        /// ACTIVE
        /// </summary>
        ACTIVE = 3,

        /// <summary>
        /// HISTORICAL
        /// </summary>
        HISTORICAL = 4,

        /// <summary>
        /// CANCEL
        /// </summary>
        CANCEL = 5,

        /// <summary>
        /// ENTERED
        /// </summary>
        ENTERED = 6,

        /// <summary>
        /// CONFIRMED
        /// </summary>
        CONFIRMED = 7,

        /// <summary>
        /// NOT_COMPETED
        /// </summary>
        NOT_COMPETED = 8,

        /// <summary>
        /// LONG_LIST
        /// </summary>
        LONG_LIST = 9,

        /// <summary>
        /// NOT_PARTICIPATING
        /// </summary>
        NOT_PARTICIPATING = 10,

        /// <summary>
        /// SUBSTITUTE
        /// </summary>
        SUBSTITUTE = 11,

        /// <summary>
        /// WITHDRAWN
        /// </summary>
        WITHDRAWN = 12
    }
}
