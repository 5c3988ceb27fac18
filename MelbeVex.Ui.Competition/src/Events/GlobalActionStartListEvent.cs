/*
 * Prism aggregator event whose payload is either Save or Cancel from the enum below.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.Events
{
    public class GlobalActionStartListEvent : PubSubEvent<GlobalActionStartListEventSwitch>
    {
    }

    public enum GlobalActionStartListEventSwitch
    {
        Save,
        Cancel
    }
}
