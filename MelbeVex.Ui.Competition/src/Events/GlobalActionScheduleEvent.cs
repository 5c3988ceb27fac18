/*
 * Prism aggregator event that broadcasts Save, Cancel or ImportSchedule, as chosen by the enum
 * below.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.Events
{
    public class GlobalActionScheduleEvent : PubSubEvent<GlobalActionScheduleEventSwitch>
    {
    }

    public enum GlobalActionScheduleEventSwitch
    {
        Save,
        Cancel,
        ImportSchedule
    }
}
