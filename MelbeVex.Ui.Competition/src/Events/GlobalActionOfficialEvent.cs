/*
 * Prism aggregator event that passes subscribers one of the three official-list actions listed in
 * the enum below.
 */
using Prism.Events;
using ServiceContracts.Events.Officials;

namespace MelbeVex.Ui.Competition.Events
{
    public class GlobalActionOfficialEvent : PubSubEvent<GlobalActionOfficialEventSwitch>
    {
    }

    public enum GlobalActionOfficialEventSwitch
    {
        CopyJudgesToCategory,
        CopyJudgesToSegmentsWithSameType,
        SetNationToIsu
    }
}
