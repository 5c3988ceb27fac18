namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Implicit values run from STARTLIST 1 to PROJECTED 10, the same as BaseCupInfoStatusKind; the appended NOTPRESELECTED to DELETION are 11 to 15.
    /// Inserting a member shifts every later value.
    /// </summary>
    public enum BaseXOfYStatusKind
    {
        /// <summary>
        /// Undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Pre-Start, StartList
        /// </summary>
        STARTLIST,

        /// <summary>
        /// Live
        /// </summary>
        LIVE,

        /// <summary>
        /// Intermediate
        /// </summary>
        INTERMEDIATE,

        /// <summary>
        /// Unconfirmed
        /// </summary>
        UNCONFIRMED,

        /// <summary>
        /// Unofficial
        /// </summary>
        UNOFFICIAL,

        /// <summary>
        /// Official
        /// </summary>
        OFFICIAL,

        /// <summary>
        /// Partial
        /// </summary>
        PARTIAL,

        /// <summary>
        /// Protested
        /// </summary>
        PROTESTED,

        /// <summary>
        /// Provisional
        /// </summary>
        PROVISIONAL,

        /// <summary>
        /// Projected
        /// </summary>
        PROJECTED,

        /// <summary>
        /// Not preselected
        /// </summary>
        NOTPRESELECTED,

        /// <summary>
        /// Preselected
        /// </summary>
        PRESELECTED,

        /// <summary>
        /// Correction
        /// </summary>
        CORRECTION,

        /// <summary>
        /// Modification
        /// </summary>
        MODIFICATION,

        /// <summary>
        /// Deletion
        /// </summary>
        DELETION
    }
}
