using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal class InMemoryCache<TKey, TValue> : ICache
    {
        private int _cacheMaxSize;
        private int _cacheReductionSize;
        private CacheReductionMethod _cacheReductionMethod;
        private TimeSpan? _cacheMaxEntryLifetime;
        protected internal SortedList<TKey, InMemoryCacheEntry<TKey, TValue>> Cache = new SortedList<TKey, InMemoryCacheEntry<TKey, TValue>>();

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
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
        public InMemoryCache(TimeSpan? cacheMaxEntryLifetime = null, CacheReductionMethod cacheReductionMethod = CacheReductionMethod.KeepLastGet, int cacheMaxSize = 32, int cacheReductionSize = 4)
        {
            CacheMaxEntryLifetime = cacheMaxEntryLifetime;
            CacheReductionMethod = cacheReductionMethod;
            CacheMaxSize = cacheMaxSize;
            CacheReductionSize = cacheReductionSize;
        }

        // Configure the maximum amount of elements that the cache can hold
        public int CacheMaxSize
        {
            get => _cacheMaxSize;
            set
            {
                Guard.ArgumentNotNegativeValue(value, "CacheMaxSize");
                if (CacheReductionSize != 0 && value < CacheReductionSize)
                {
                    Guard.ArgumentNotLowerThan(value, CacheReductionSize, "CacheMaxSize");
                }

                lock (Cache)
                {
                    _cacheMaxSize = value;

                    if (value > 0)
                    {
                        CacheSizeReduction(value);
                        Cache.Capacity = value + 1;
                    }
                }
            }
        }

        // Shrink the cache to the target size, or by CacheReductionSize once CacheMaxSize is exceeded
        protected internal void CacheSizeReduction(int? targetSize = null)
        {
            if (targetSize != null)
            {
                Guard.ArgumentNotNegativeValue((int)targetSize, "targetSize");
            }

            if ((targetSize != null && Cache.Count > targetSize) || (targetSize == null && Cache.Count > CacheMaxSize))
            {
                lock (Cache)
                {
                    if ((targetSize != null && Cache.Count > targetSize) || (targetSize == null && Cache.Count > CacheMaxSize))
                    {
                        if (CacheMaxSize > 0 && CacheReductionSize > 0)
                        {
                            if ((targetSize != null && Cache.Count > targetSize) || (targetSize == null && Cache.Count > CacheMaxSize - CacheReductionSize))
                            {
                                RemoveOldestEntries(targetSize);
                            }
                        }
                    }
                }
            }
        }

        private void RemoveOldestEntries(int? targetSize)
        {
            var deletedByCacheEntryLifetime = CacheCleanupByEntryLifetime();

            var list = new SortedList<DateTime, TKey>();

            if (CacheReductionMethod == CacheReductionMethod.KeepLastSet)
            {
                foreach (var item in Cache)
                {
                    while (list.ContainsKey(item.Value.LastSet))
                    {
                        item.Value.LastSet = item.Value.LastSet.AddTicks(1);
                    }

                    list.Add(item.Value.LastSet, item.Key);
                }
            }
            else
            {
                foreach (var item in Cache)
                {
                    while (list.ContainsKey(item.Value.LastGet))
                    {
                        item.Value.LastGet = item.Value.LastGet.AddTicks(1);
                    }

                    list.Add(item.Value.LastGet, item.Key);
                }
            }


            var remove = targetSize != null ? Cache.Count - (int)targetSize : Math.Min(CacheReductionSize - deletedByCacheEntryLifetime, Cache.Count);
            for (var i = 0; i < remove && i < list.Count; i++)
            {
                Cache.Remove(list.Values[i]);
            }

            list.Clear();
        }

        public int CacheCount => Cache.Count;

        public int CacheReductionSize
        {
            get => _cacheReductionSize;
            set
            {
                if (CacheMaxSize != 0)
                {
                    Guard.ArgumentNotNegativeValue(value, "CacheReductionSize");
                    Guard.ArgumentNotGreaterThan(value, CacheMaxSize, "CacheReductionSize");
                }
                lock (Cache)
                {
                    _cacheReductionSize = value;
                }
            }
        }

        public CacheReductionMethod CacheReductionMethod
        {
            get => _cacheReductionMethod;
            set
            {
                lock (Cache)
                {
                    _cacheReductionMethod = value;
                }
            }
        }

        // Set the maximum lifetime a CacheEntry is allowed within the Cache
        public TimeSpan? CacheMaxEntryLifetime
        {
            get => _cacheMaxEntryLifetime;
            set
            {
                lock (Cache)
                {
                    _cacheMaxEntryLifetime = value;
                }
            }
        }

        // Cleanup all CacheEntries that are still in our Cache, but shouldn't be there anymore
        public int CacheCleanupByEntryLifetime()
        {
            // This cleanup triggers no handler!
            int count = 0;
            if (CacheMaxEntryLifetime.HasValue)
            {
                DateTime now = DateTime.UtcNow;
                foreach (var cachedRow in Cache.Values.ToList())
                {
                    DateTime lastSet = cachedRow.LastSet;
                    if (lastSet.Add((TimeSpan)CacheMaxEntryLifetime) < now)
                    {
                        Cache.Remove(cachedRow.Key);
                        ++count;
                    }
                }
            }
            return count;
        }

        // Invalidate a CacheEntry to force a re-read on the next Get call (needed if our backend data changed and we want to keep the CacheEntry for some time)
        public void InvalidateCacheEntry(TKey key)
        {
            Guard.ArgumentNotNull(key, "key");

            lock (Cache)
            {
                Cache.Remove(key);
            }
        }

        // Invalidate the whole cache to force a full re-read on the next Gets calls
        public void InvalidateAllCacheEntries()
        {
            lock (Cache)
            {
                Cache.Clear();
            }
        }
    }
}
