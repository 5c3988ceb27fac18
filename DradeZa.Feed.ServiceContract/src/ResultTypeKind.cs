namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Implicit values run from RESULT 1 to MEDAL 7. ADVANCE is 5.
    /// </summary>
    public enum ResultTypeKind
    {
        /// <summary>
        /// Undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Result
        /// </summary>
        RESULT,

        /// <summary>
        /// Poolstanding
        /// </summary>
        POOLSTANDING,

        /// <summary>
        /// Cumulative
        /// </summary>
        CUMULATIVE,

        /// <summary>
        /// Ranking
        /// </summary>
        RANKING,

        /// <summary>
        /// Advancement
        /// </summary>
        ADVANCE,

        /// <summary>
        /// Phase
        /// </summary>
        PHASE,

        /// <summary>
        /// Medal standings
        /// </summary>
        MEDAL
    }
}
