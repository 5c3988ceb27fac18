/*
 * A disposable token from Subscriber.BeginAccess; disposing it calls EndAccess on that same
 * subscriber, so a using block brackets one access.
 */
using System;
using Nullable = Renlarex.Utility.Nullable;

namespace Renlarex.Dds.Subscription
{
    public struct CoherentAccess : IDisposable
    {
        internal CoherentAccess(Subscriber subscriber)
        {
            RelatedSubscriber = Nullable.NotNull(subscriber);
        }

        public Subscriber RelatedSubscriber { get; }

        public void Dispose()
        {
            RelatedSubscriber.EndAccess();
        }
    }
}
