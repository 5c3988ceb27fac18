/*
 * Prism aggregator event that passes subscribers one of the six competition actions listed in the
 * enum below.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.Events
{
    public class GlobalActionCompetitionEvent : PubSubEvent<GlobalActionCompetitionEventSwitch>
    {
    }

    public enum GlobalActionCompetitionEventSwitch
    {
        Delete,
        AddCompetition,
        AddCategory,
        AddSegment,
        Save,
        Cancel
    }
}
