using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.NativeInterface.Core
{
    // sructs are more performant at the cost of allowing empty listeners
    internal struct ListenerManager<THolder>
        where THolder : IListenerHolder
    {
        private StatusMask mask;

        internal void AddStatus(THolder entity, StatusMask status)
        {
            // If every requested bit is already registered, nothing changes.
            if ((mask & status) == status)
            {
                return;
            }
            // The listener is updated before the mask, so a throw leaves the mask as it was.
            entity.SetListener(mask | status);
            mask |= status;
        }

        internal void RemoveStatus(THolder entity, StatusMask status)
        {
            if ((mask & status) == 0)
            {
                return;
            }
            entity.SetListener(mask & ~status);
            mask &= ~status;
        }

        internal void ResetMask(THolder entity, StatusMask eventsToRemove)
        {
            RemoveStatus(entity, eventsToRemove);
        }
    }
}
