namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Each summary gives a single-letter code. Numbers are implicit, from SCHEDULED 1 to OUTOFTIME
    /// 5.
    /// </summary>
    public enum RaceInfoStatusKind 
    {
        /// <summary>
        /// ''
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// 'S'
        /// </summary>
        SCHEDULED,

        /// <summary>
        /// 'R'
        /// </summary>
        STARTED,

        /// <summary>
        /// 'A'
        /// </summary>
        FINISHED,

        /// <summary>
        /// 'E'
        /// </summary>
        STOPPED,

        /// <summary>
        /// 'O'
        /// </summary>
        OUTOFTIME
    }
}
