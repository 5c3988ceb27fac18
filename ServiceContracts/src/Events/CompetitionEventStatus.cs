/*
 * Event statuses with explicit values 1, 2 and 5; none of them is 0, the default of an unset
 * field.
 */
using System.ComponentModel;

namespace ServiceContracts.Events
{
    public enum CompetitionEventStatus
    {
        [Description("Event announced")]
        EventAnnounced = 1,

        [Description("Event finished")]
        EventFinished = 5,

        [Description("Scheduled")]
        Scheduled = 2,
    }
}
