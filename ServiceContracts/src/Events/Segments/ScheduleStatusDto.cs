/*
 * Schedule state of a segment, each member with display text up to Unscheduled at 10. Pending is
 * pinned to 12, which leaves 11 unused, so MixedSkater, None, NotInUse and Official follow as 13
 * to 16 with no Description.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Segments
{
    public enum ScheduleStatusDto
    {
        [Description("Cancelled")]
        Cancelled,

        [Description("Delayed")]
        Delayed,

        [Description("Finished")]
        Finished,

        [Description("Getting Ready")]
        GettingReady,

        [Description("Interrupted")]
        Interrupted,

        [Description("Postponed")]
        Postponed,

        [Description("Rescheduled")]
        Rescheduled,

        [Description("Running")]
        Running,

        [Description("Scheduled")]
        Scheduled,

        [Description("Scheduled Break")]
        ScheduledBreak,

        [Description("Unscheduled")]
        Unscheduled,

        Pending = 12,

        MixedSkater,

        None,

        NotInUse,

        Official,
    }
}
