namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// LAST, CURRENT and NEXT are numbered 1 to 3 in that order; the appended RANK1 and RANK3 are 4 and 5.
    /// </summary>
    public enum BaseCurrentTypeKind
    {
        /// <summary>
        /// Undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Last Current
        /// </summary>
        LAST = 1,

        /// <summary>
        /// Current
        /// </summary>
        CURRENT = 2,

        /// <summary>
        /// Next Current
        /// </summary>
        NEXT = 3,

        /// <summary>
        /// Leader
        /// </summary>
        RANK1 = 4,

        /// <summary>
        /// Third-placed
        /// </summary>
        RANK3 = 5
    }
}
