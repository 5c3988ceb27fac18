/*
 * Prism aggregator event whose only payload is a bool handed to subscribers.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.Events
{
    public class ForceOfficialListSaveEvent : PubSubEvent<bool>
    {
    }
}
