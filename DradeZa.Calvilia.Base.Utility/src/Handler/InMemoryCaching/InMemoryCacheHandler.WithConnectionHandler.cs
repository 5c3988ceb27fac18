using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    // Handler to 
    //      Have the possibility of doing backend interactions transparently (when there's no cache hit) and
    //      Optionally have the possibility of providing a StoreConnectionHandler that gets passed on to each backend interaction method
    //          e.g. Creating a GetConnectionMethod() that returns a (DL)ConnectionHandler - and pass its method to the constructor of this class
    //      If you don't pass a StoreConnectionHandler to the constructor (set to null), you can also interact with the cache without a backend connectionhandler!
    //      Set the handler methods after object creation if the cache doesn't need to know about them - e.g. cacheHandler["TestKey"] = 100;
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal class InMemoryCacheHandler<TKey, TValue, TBackendConnectionHandler> : InMemoryCacheHandlerBase<TKey, TValue>
    {
        private TBackendConnectionHandler _storeConnectionHandler;
        private BackendGetDelegate _backendGetMethod;
        private BackendSetDelegate _backendSetMethod;
        private BackendRemoveDelegate _backendRemoveMethod;

        /// <summary>
        /// TBackendConnectionHandler:
        /// Connection Handler for retrieving and setting data in the backend
        /// </summary>
        public TBackendConnectionHandler StoreConnectionHandler
        {
            get => _storeConnectionHandler;
            set
            {
                lock (Cache)
                {
                    _storeConnectionHandler = value;
                    Cache.Clear();
                }
            }
        }

        /// <summary>
        /// Delegate:
        /// Method to retrieve data from the backend when there's no cache hit or if you want to forcefully refresh a cache entry
        /// </summary>
        public BackendGetDelegate BackendGetMethod
        {
            get => _backendGetMethod;
            set
            {
                Guard.ArgumentNotNull(value, "BackendGetMethod");
                lock (Cache)
                {
                    _backendGetMethod = value;
                    Cache.Clear();
                }
            }
        }

        /// <summary>
        /// Delegate:
        /// Method to set data on the backend
        /// </summary>
        public BackendSetDelegate BackendSetMethod
        {
            get => _backendSetMethod;
            set
            {
                lock (Cache)
                {
                    _backendSetMethod = value;
                }
            }
        }

        /// <summary>
        /// Delegate:
        /// Method to remove data on the backend
        /// </summary>
        public BackendRemoveDelegate BackendRemoveMethod
        {
            get => _backendRemoveMethod;
            set
            {
                lock (Cache)
                {
                    _backendRemoveMethod = value;
                }
            }
        }


        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="backendConnectionHandler">Connection handler to use as a parameter when invoking any backend method (can be null if you don't need)</param>
        /// <param name="backendGetMethod">Method to get data from the backend (not including connection)</param>
        /// <param name="backendSetMethod">Method to set data on the backend (not including connection)</param>
        /// <param name="backendRemoveMethod">Method to remove data on the backend (not including connection)</param>
        /// <param name="cacheMaxEntryLifetime">
        /// If set, CacheEntries will be removed when CacheMaxEntryLifetime has been reached since its last set
        /// Default: unset, CacheEntries will never expire (expiring CacheEntries causes reading from the backend datastore)
        /// </param>
        /// <param name="cacheReductionMethod">
        /// Order to use while removing CacheEntries
        /// Default: KeepLastGet
        /// </param>
        /// <param name="cacheMaxSize">
        /// Set the maximum amount of CacheEntries the Cache can hold
        /// Default: 32
        /// </param>
        /// <param name="cacheReductionSize">
        /// Set the amount of CacheEntries to remove when MaxSize is reached
        /// Default: 4
        /// </param>
        public InMemoryCacheHandler(TBackendConnectionHandler backendConnectionHandler, BackendGetDelegate backendGetMethod, BackendSetDelegate backendSetMethod = null, BackendRemoveDelegate backendRemoveMethod = null, System.TimeSpan? cacheMaxEntryLifetime = null, CacheReductionMethod cacheReductionMethod = CacheReductionMethod.KeepLastGet, int cacheMaxSize = 32, int cacheReductionSize = 4) : base(cacheMaxEntryLifetime, cacheReductionMethod, cacheMaxSize, cacheReductionSize)
        {
            StoreConnectionHandler = backendConnectionHandler;
            BackendGetMethod = backendGetMethod;
            BackendSetMethod = backendSetMethod;
            BackendRemoveMethod = backendRemoveMethod;
        }

        public override TValue Get(TKey key, bool forceReadFromDatastore = false)
        {
            Guard.ArgumentNotNull(key, "key");

            lock (Cache)
            {
                if (Cache.ContainsKey(key))
                {
                    InMemoryCacheEntry<TKey, TValue> cachedRow = Cache[key];
                    if (!forceReadFromDatastore && (CacheMaxEntryLifetime == null || ((System.DateTime)cachedRow.LastSet).Add((System.TimeSpan)CacheMaxEntryLifetime) > System.DateTime.UtcNow))
                    {
                        return cachedRow.Value;
                    }
                    else
                    {
                        InvalidateCacheEntry(key);
                    }
                }

                TValue value = _backendGetMethod(_storeConnectionHandler, key);
                Cache.Add(key, new InMemoryCacheEntry<TKey, TValue>(key, value));
                CacheSizeReduction();

                return value;
            }
        }

        public override void Set(TKey key, TValue value)
        {
            Guard.ArgumentNotNull(key, "key");
            Guard.ArgumentNotNull(BackendSetMethod, "BackendSetMethod");

            lock (Cache)
            {
                if (Cache.ContainsKey(key))
                {
                    InvalidateCacheEntry(key);
                }

                BackendSetMethod(_storeConnectionHandler, key, value);
                Cache.Add(key, new InMemoryCacheEntry<TKey, TValue>(key, value));
                CacheSizeReduction();
            }
        }

        // Remove a key from the cache and from the backend
        public override void Remove(TKey key)
        {
            Guard.ArgumentNotNull(key, "key");
            Guard.ArgumentNotNull(BackendRemoveMethod, "BackendRemoveMethod");

            lock (Cache)
            {
                if (Cache.ContainsKey(key))
                {
                    InvalidateCacheEntry(key);
                }

                BackendRemoveMethod(_storeConnectionHandler, key);
            }
        }

        public delegate TValue BackendGetDelegate(TBackendConnectionHandler storeConnectionHandler, TKey key);

        public delegate void BackendRemoveDelegate(TBackendConnectionHandler storeConnectionHandler, TKey key);

        public delegate void BackendSetDelegate(TBackendConnectionHandler storeConnectionHandler, TKey key, TValue value);
    }
}
