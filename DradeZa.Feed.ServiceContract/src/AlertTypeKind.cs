namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Members without explicit values count up from 0, so WEATHER is 1 through CUSTOM 6.
    /// Reordering changes the numbers.
    /// </summary>
    public enum AlertTypeKind
    {
        /// <summary>
        /// Undefined alert type
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Weather Info
        /// </summary>
        WEATHER,

        /// <summary>
        /// Cistickers Info
        /// </summary>
        CISTICKER,

        /// <summary>
        /// Racemodes which are relevant for showing on results page (e.g. changed race conditions)
        /// </summary>
        RESULTS,

        /// <summary>
        /// Messages, basic IdentificationInfo and Annotations for communication
        /// </summary>
        COMMUNICATION,

        /// <summary>
        /// Ticker messages
        /// </summary>
        TICKER,

        /// <summary>
        /// Alerts of any other subtype
        /// </summary>
        CUSTOM
    }
}
