using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    /// <summary>
    ///     Template implementation for thread-safe in-memory read/write caching of key/value pairs of a well-defined type.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <typeparam name="TValue">Value type.</typeparam>
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal abstract class InMemoryCacheHandlerBase<TKey, TValue> : InMemoryCache<TKey, TValue>,
        ICacheHandler<TKey, TValue>
    {
        public abstract TValue Get(TKey key, bool forceReadFromDatastore = false);
        public abstract void Set(TKey key, TValue value);
        public abstract void Remove(TKey key);

        public TValue this[TKey key]
        {
            get => Get(key);
            set => Set(key, value);
        }
    }
}
