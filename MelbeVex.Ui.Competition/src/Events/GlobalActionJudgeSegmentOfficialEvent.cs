/*
 * Prism aggregator event whose payload picks Show or Hidden from the two-value enum below.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.Events
{
    public class GlobalActionJudgeSegmentOfficialEvent : PubSubEvent<GlobalActionJudgeSegmentOfficialEventSwitch>
    {
    }

    public enum GlobalActionJudgeSegmentOfficialEventSwitch
    {
        Show,
        Hidden
    }
}
