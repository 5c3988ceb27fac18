/*
 * Exposes the topic's inconsistent-topic status and an event for it, and keeps the native
 * listener's status mask in step with whether handlers are attached. Adding or removing a handler
 * and resetting events all run under the entity lock. The native side reports the status back
 * through the internal interface method, which raises the private event.
 */
namespace Renlarex.Dds.Topics
{
    // STATUSES
    public partial class Topic<T>
    {
        public Renlarex.Dds.Core.Status.InconsistentTopicStatus InconsistentTopicStatus
            => Native.InconsistentTopicStatus;

        public event InconsistentTopicEventHandler InconsistentTopic
        {
            add
            {
                using (Lock())
                {
                    InconsistentTopicImpl += value;
                    // This is called on every add, even when handlers are already attached.
                    listenerManager.AddStatus(Native, Renlarex.Dds.Core.Status.StatusMask.InconsistentTopic);
                }
            }

            remove
            {
                using (Lock())
                {
                    InconsistentTopicImpl -= value;
                    // The native status is dropped only when the last handler has been removed and
                    // the delegate has become null.
                    if (InconsistentTopicImpl == null)
                    {
                        listenerManager.RemoveStatus(Native, Renlarex.Dds.Core.Status.StatusMask.InconsistentTopic);
                    }
                }
            }
        }
    }

    // COMMON
    public partial class Topic<T>
    {
        public override void ResetEvents(Renlarex.Dds.Core.Status.StatusMask eventsToRemove = Renlarex.Dds.Core.Status.StatusMask.All)
        {
            using (Lock())
            {
                listenerManager.ResetMask(Native, eventsToRemove);

                // With the default mask of All, this also clears the handlers; a mask without the
                // InconsistentTopic flag leaves them attached.
                if (eventsToRemove.HasFlag(Renlarex.Dds.Core.Status.StatusMask.InconsistentTopic))
                    InconsistentTopicImpl = null;
            }
        }
    }

    // INTERNAL
    public partial class Topic<T>
    {
        void IAnyTopicInternal.InvokeInconsistentTopic(Renlarex.Dds.Core.Status.InconsistentTopicStatus status)
        {
            // If no handlers are attached, the null-conditional makes this do nothing.
            InconsistentTopicImpl?.Invoke(this, status);
        }
    }
}
