using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    /// <summary>
    ///     A thread-safe read/write in-memory cache for key/value pairs of a well-defined type.
    ///     All methods provided are thread-safe.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <typeparam name="TValue">Value type.</typeparam>
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal class InMemoryCacheHandler<TKey, TValue, TBackendConnectionHandler> : InMemoryCacheHandlerBase<TKey, TValue>
    {
        /// <summary>
        ///     The connection handler which is available in all back-end event delegates.
        ///     Must be initialised after the instantiation of the Handler/Manager.
        ///     If backend functions which will not use it must not be defined in the first place.
        /// </summary>
        public TBackendConnectionHandler StoreConnectionHandler { get; set; }

        /// <summary>
        ///     Event that will be raised in case a backend store must have its stored value updated, or if
        ///     needed eagerly initialised. This can be the case if the backing store is not be the authoritative store.
        /// </summary>
        public BackendGetDelegate BackendGetMethod { get; set; }

        /// <summary>
        ///     Event that will be raised in case a backend store must have its stored value updated.
        ///     This can be the case if the backing store is not be the authoritative store.
        /// </summary>
        public BackendSetDelegate BackendSetMethod { get; set; }

        /// <summary>
        ///     Event that will be raised in case a backend store must have its stored value removed, i.e. deleted.
        ///     This can be the case if the backing store is not be the authoritative store.
        /// </summary>
        public BackendRemoveDelegate BackendRemoveMethod { get; set; }

        /// <summary>
        ///     Return the value with the specified key from the cache. If the backend method is defined, it will be
        ///     invoked and the result will be stored locally, regardless if the value is coming from the backend, or from
        ///     the cache.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="forceReadFromDatastore">
        ///     Optional parameter specifying whether the cached value shall be be read from the
        ///     datastore/backend.
        /// </param>
        public override TValue Get(TKey key, bool forceReadFromDatastore = false)
        {
            lock (Lock)
            {
                if (BackendGetMethod != null)
                {
                    if (ShouldEvictAndReadThrough(key) || forceReadFromDatastore)
                    {
                        var fromBackend = BackendGetMethod(StoreConnectionHandler, key);
                        Set(key, fromBackend);
                        return fromBackend;
                    }
                }

                return base.Get(key);
            }
        }

        /// <summary>
        ///     Add or update a value with a certain key in the cache. If the backend method is defined, it will be invoked.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public override void Set(TKey key, TValue value)
        {
            lock (Lock)
            {
                if (BackendSetMethod != null)
                {
                    BackendSetMethod(StoreConnectionHandler, key, value);
                }

                base.Set(key, value);
            }
        }

        /// <summary>
        ///     Removes an entry from the cache. If the backend method is defined, it will be invoked.
        /// </summary>
        /// <param name="key">The key.</param>
        public override void Remove(TKey key)
        {
            lock (Lock)
            {
                if (BackendRemoveMethod != null)
                {
                    BackendRemoveMethod(StoreConnectionHandler, key);
                }

                base.Remove(key);
            }
        }

        public delegate TValue BackendGetDelegate(TBackendConnectionHandler storeConnectionHandler, TKey key);

        public delegate void BackendSetDelegate(TBackendConnectionHandler storeConnectionHandler, TKey key, TValue value);

        public delegate void BackendRemoveDelegate(TBackendConnectionHandler storeConnectionHandler, TKey key);
    }
}
