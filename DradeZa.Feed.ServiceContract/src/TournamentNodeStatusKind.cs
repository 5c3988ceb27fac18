namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Values are explicit from 1 to 18, so they are fixed on the wire regardless of member order.
    /// </summary>
    public enum TournamentNodeStatusKind
    {
        /// <summary>
        /// Undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Unscheduled
        /// </summary>
        UNSCHEDULED = 1,

        /// <summary>
        /// Scheduled
        /// </summary>
        SCHEDULED = 2,

        /// <summary>
        /// Getting ready
        /// </summary>
        GETTINGREADY = 3,

        /// <summary>
        /// Running
        /// </summary>
        RUNNING = 4,

        /// <summary>
        /// Scheduled break
        /// </summary>
        SCHEDULEDBREAK = 5,

        /// <summary>
        /// Finished
        /// </summary>
        FINISHED = 6,

        /// <summary>
        /// Delayed
        /// </summary>
        DELAYED = 7,

        /// <summary>
        /// Interrupted
        /// </summary>
        INTERRUPTED = 8,

        /// <summary>
        /// Cancelled
        /// </summary>
        CANCELLED = 9,

        /// <summary>
        /// Postponed
        /// </summary>
        POSTPONED = 10,

        /// <summary>
        /// Rescheduled
        /// </summary>
        RESCHEDULED = 11,

        /// <summary>
        /// Waiting
        /// </summary>
        WAITING = 12,

        /// <summary>
        /// Shortened
        /// </summary>
        SHORTENED = 13,

        /// <summary>
        /// Unofficial
        /// </summary>
        UNOFFICIAL = 14,

        /// <summary>
        /// Final
        /// </summary>
        FINAL = 15,

        /// <summary>
        /// Informal
        /// </summary>
        INFORMAL = 16,

        /// <summary>
        /// Inofficial
        /// </summary>
        INOFFICIAL = 17,

        /// <summary>
        /// Official
        /// </summary>
        OFFICIAL = 18
    }
}
