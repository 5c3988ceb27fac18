namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Implicit values: GOLD 1, SILVER 2, BRONZE 3, and the appended M 4, NN 5.
    /// </summary>
    public enum BaseCompleteResultMedalKind
    {
        /// <summary>
        /// Undefined medal
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Gold Medal
        /// </summary>
        GOLD,

        /// <summary>
        /// Silver Medal
        /// </summary>
        SILVER,

        /// <summary>
        /// Bronze Medal
        /// </summary>
        BRONZE,

        /// <summary>
        /// Medal awarded
        /// </summary>
        M,

        /// <summary>
        /// No medal awarded
        /// </summary>
        NN
    }
}
