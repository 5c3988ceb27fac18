/*
 * Prism aggregator event that delivers an int payload to subscribers when published.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.Events
{
    public class NumberOfQualifiedChangedEvent : PubSubEvent<int>
    {
    }
}
