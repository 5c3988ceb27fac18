namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// UNIFORM, SHORTS and SOCKS are numbered 1 to 3.
    /// </summary>
    public enum BaseUniformPartCodeKind
    {
        /// <summary>
        /// undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// uniform
        /// </summary>
        UNIFORM = 1,

        /// <summary>
        /// shorts
        /// </summary>
        SHORTS = 2,

        /// <summary>
        /// socks
        /// </summary>
        SOCKS = 3
    }
}
