/*
 * Prism aggregator event that carries one bool payload from publisher to subscribers.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.Events
{
    public class EditModeStartListEvent : PubSubEvent<bool>
    {
    }
}
