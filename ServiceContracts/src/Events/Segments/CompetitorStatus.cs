using System.ComponentModel;

namespace ServiceContracts.Events.Segments
{
    /// <summary>
    /// Disqualified is pinned to 3, so 2 is unused and DisqualifiedForUnsportsmanlike becomes 4;
    /// NotProceeding is pinned to 6, so 5 is unused.
    /// </summary>
    public enum CompetitorStatus
    {
        [Description("Active")]
        Active,

        [Description("Withdrawn")]
        WithDrawn,

        /// <summary>
        /// Explicit value: removing it would renumber this member and the one after it.
        /// </summary>
        [Description("Disqualified")]
        Disqualified = 3,

        [Description("Disqualified for unsportsmanlike behaviour")]
        DisqualifiedForUnsportsmanlike,

        NotProceeding = 6,

        NotYetStarted,

        ScratchedFromEvent,

        Start,
    }
}
