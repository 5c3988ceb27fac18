using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    [GeneratedCode("Utility", "1.0")]
    internal interface ICacheHandler<in TKey, TValue> : ICache
    {
        /// <summary>
        /// If the cache does not contain the value, it is loaded from the underlying data store.
        /// The value in the underlying data store is always up to date and any caching is transparent to the client.
        /// </summary>
        /// <param name="key">The key to retrieve </param>
        /// <param name="forceReadFromDatastore">if set to <c>true</c> query the underlying datastore instead of the
        /// cache to get the latest value.</param>
        /// <returns>Value corresponding to the key </returns>
        TValue Get(TKey key, bool forceReadFromDatastore);

        /// <summary>
        /// Set the value in the cache and the underlying data store.
        /// </summary>
        /// <param name="key">The key where the value has to be stored </param>
        /// <param name="value">The value to store. </param>
        void Set(TKey key, TValue value);

        /// <summary>
        /// Gets or sets the value corresponding to the key. The value is always up to date with the contents
        /// of the underlying data store.
        /// </summary>
        /// <param name="key">The key to get the value for. </param>
        /// <returns>
        /// The value for the key
        /// </returns>
        TValue this[TKey key] { get; set; }

        /// <summary>
        /// Removes the item with the given key.
        /// </summary>
        /// <param name="key">The item key.</param>
        void Remove(TKey key);
    }
}
