using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    [GeneratedCode("Utility", "1.0")]
    internal interface ICacheHandler<in TKey, TValue> : ICache
    {
        /// <summary>
        /// Gets a value from cache.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="forceReadFromDatastore">Force the handler instance to read value from datastore instead of reading from cache.</param>
        TValue Get(TKey key, bool forceReadFromDatastore);

        /// <summary>
        /// Gets or sets a value in cache.
        /// </summary>
        TValue this[TKey key] { get; set; }

        /// <summary>
        /// Sets a value to cache. This function does NOT force refreshing the value in datastore.
        /// This function merely re-insert the cache.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value to set.</param>
        void Set(TKey key, TValue value);

        /// <summary>
        /// Removes a value from cache.
        /// </summary>
        void Remove(TKey key);
    }
}
