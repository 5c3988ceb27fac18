/*
 * Prism aggregator event that broadcasts one of the four entry actions named below.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.Events
{
    public class GlobalActionEntryEvent : PubSubEvent<GlobalActionEntryEventSwitch>
    {
    }

    public enum GlobalActionEntryEventSwitch
    {
        Save,
        Cancel,
        CalcDrawGroup,
        ClearDrawGroup
    }
}
