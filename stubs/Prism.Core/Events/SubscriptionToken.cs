// Stands in for Prism's Prism.Events.SubscriptionToken (package Prism.Core, not served here).
using System;

namespace Prism.Events
{
    /// <summary>
    /// Identifies one subscription. Disposing the token removes the subscription from its event.
    /// </summary>
    public sealed class SubscriptionToken : IEquatable<SubscriptionToken>, IDisposable
    {
        private readonly Guid _id = Guid.NewGuid();
        private Action<SubscriptionToken> _unsubscribe;

        public SubscriptionToken(Action<SubscriptionToken> unsubscribe)
        {
            _unsubscribe = unsubscribe;
        }

        public bool Equals(SubscriptionToken other) => other != null && _id == other._id;

        public override bool Equals(object obj) => Equals(obj as SubscriptionToken);

        public override int GetHashCode() => _id.GetHashCode();

        public void Dispose()
        {
            var unsubscribe = _unsubscribe;
            _unsubscribe = null;
            unsubscribe?.Invoke(this);
        }
    }
}
