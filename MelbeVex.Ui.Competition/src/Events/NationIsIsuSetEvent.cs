/*
 * Prism aggregator event that delivers a single bool payload to its subscribers.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.Events
{
    public class NationIsIsuSetEvent : PubSubEvent<bool>
    {
    }
}
