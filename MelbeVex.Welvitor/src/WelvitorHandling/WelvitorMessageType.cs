namespace MelbeVex.Welvitor.WelvitorHandling
{
    /// <summary>
    /// Must be like the WelvitorTypeDescriptions,
    /// Must be sorted.
    /// </summary>
    public enum WelvitorMessageType
    {
        /// <summary>
        /// Member order must match the type descriptions, as the doc comment says.
        /// </summary>
        tv_Officials,
        tv_Participants,
        tv_Schedule,
        tv_Competitors,
        tv_EventInfo,
        tv_Teams,
    }
}
