/*
 * Schedule states a segment can be in, in alphabetical order; Cancelled is the zero value and so
 * the default of an unset field.
 */
namespace ServiceContracts.Lanrotro.Enums
{
    public enum SegmentScheduleStatusEnum
    {
        Cancelled,
        Delayed,
        Finished,
        GettingReady,
        Interrupted,
        Postponed,
        Rescheduled,
        Running,
        Scheduled,
        ScheduledBreak,
        Unscheduled
    }
}
