/*
 * Prism pub-sub event that publishes a DrawScreenSelectionArgs to its subscribers.
 */
using Prism.Events;

namespace MelbeVex.Ui.Draw.Events
{
    public class DrawScreenSelectionEvent : PubSubEvent<DrawScreenSelectionArgs>
    {
    }
}
