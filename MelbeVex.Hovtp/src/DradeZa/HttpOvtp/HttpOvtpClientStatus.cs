namespace DradeZa.HttpOvtp
{
    /// <summary>
    /// Offline is 0, so a default value reads as offline, the initial state.
    /// </summary>
    public enum HttpOvtpClientStatus
    {
        /// <summary>
        /// The client is offline.
        /// Initial Status,
        /// </summary>
        Offline = 0,

        /// <summary>
        /// The client wait for server connection.
        /// </summary>
        Wait = 1,

        /// <summary>
        /// The client is online.
        /// </summary>
        Online = 2,

        /// <summary>
        /// The client is in failure state and
        /// has lost the server connection.
        /// </summary>
        Lost = 3,
    }
}
