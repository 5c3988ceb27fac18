using System;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal.DataObserving
{
    internal partial class DataObserver
    {
        /// <summary>
        /// A new change context for this subscription whose Reset resets the attached object.
        /// Null when an object was attached but no longer exists; without an attached object
        /// Reset does nothing.
        /// </summary>
        public IInternalChangeContext GetChangeContext()
        {
            var weakReference = _restableWeakReference;
            if (weakReference == null)
            {
                return new ChangeContext(SubscriptionKey, null);
            }

            if (!weakReference.TryGetTarget(out var resetable))
            {
                return null;
            }

            return new ChangeContext(SubscriptionKey, () => resetable.Reset());
        }
    }
}
