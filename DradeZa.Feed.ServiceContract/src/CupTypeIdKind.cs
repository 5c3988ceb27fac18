namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// CUP, ACHIEVEMENT and PLACING are numbered 1 to 3.
    /// </summary>
    public enum CupTypeIdKind
    {
        /// <summary>
        /// CIS CupTypeIdKind UNDEFINED
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// CIS CupTypeIdKind CUP
        /// </summary>
        CUP = 1,

        /// <summary>
        /// CIS CupTypeIdKind ACHIEVEMENT
        /// </summary>
        ACHIEVEMENT = 2,

        /// <summary>
        /// CIS CupTypeIdKind PLACING
        /// </summary>
        PLACING = 3
    }
}
