namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// LAST, CURRENT and NEXT are numbered 1 to 3 in that order.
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
        NEXT = 3
    }
}
