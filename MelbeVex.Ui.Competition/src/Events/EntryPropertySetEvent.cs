/*
 * Prism aggregator event that passes a single bool value to its subscribers.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.Events
{
    public class EntryPropertySetEvent : PubSubEvent<bool>
    {
    }
}
