/*
 * Shares one lazily created object among registered users and destroys it when the last user
 * leaves. RegisterUser calls the create callback only when the user list is empty. UnregisterUser
 * calls the destroy callback once the list becomes empty again, then clears Object. Both methods
 * work under the same lock.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using System;
    using System.Collections.Generic;
    using DradeZa.Calvilia.Base.Utility;

    internal class ObjectTracker<T> where T : class
    {
        private readonly Func<T> _onCreate;
        private readonly Action<T> _onDestroy;

        private readonly object _lock;
        /// <summary>
        /// Holds distinct users compared with Equals; registering the same user twice adds it once,
        /// so a single UnregisterUser releases it.
        /// </summary>
        private readonly IList<object> _users;

        public ObjectTracker(Func<T> onCreate, Action<T> onDestroy)
        {
            Guard.ArgumentNotNull(onCreate, nameof(onCreate));
            Guard.ArgumentNotNull(onDestroy, nameof(onDestroy));

            _lock = new object();
            _onCreate = onCreate;
            _onDestroy = onDestroy;
            _users = new List<object>();
        }

        public T Object { get; private set; }

        public T RegisterUser(object user)
        {
            Guard.ArgumentNotNull(user, nameof(user));

            lock (_lock)
            {
                if (_users.Count == 0)
                {
                    Object = _onCreate();
                }

                if (!_users.Contains(user))
                {
                    _users.Add(user);
                }
            }

            return Object;
        }

        public void UnregisterUser(object user)
        {
            Guard.ArgumentNotNull(user, nameof(user));

            lock (_lock)
            {
                if (!_users.Remove(user))
                {
                    // Unregistering an unknown or already removed user throws and leaves the
                    // object alive.
                    throw new ArgumentException("The user was not registered for this object");
                }

                if (_users.Count == 0)
                {
                    _onDestroy(Object);
                    Object = null;
                }
            }
        }
    }
}
