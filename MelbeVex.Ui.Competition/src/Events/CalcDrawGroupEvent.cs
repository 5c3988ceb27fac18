/*
 * Prism aggregator event whose subscribers receive a GetEntriesRequest payload when it is
 * published.
 */
using Prism.Events;
using ServiceContracts.Events.Entries;

namespace MelbeVex.Ui.Competition.Events
{
    public class CalcDrawGroupEvent : PubSubEvent<GetEntriesRequest>
    {
    }
}
