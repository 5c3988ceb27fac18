using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal abstract class InMemoryCacheHandlerBase<TKey, TValue> : InMemoryCache<TKey, TValue>, ICacheHandler<TKey, TValue>
    {
        public abstract TValue Get(TKey key, bool forceReadFromDatastore = false);
        public abstract void Set(TKey key, TValue value);
        public abstract void Remove(TKey key);

        protected InMemoryCacheHandlerBase(System.TimeSpan? cacheMaxEntryLifetime = null, CacheReductionMethod cacheReductionMethod = CacheReductionMethod.KeepLastGet, int cacheMaxSize = 32, int cacheReductionSize = 4) : base(cacheMaxEntryLifetime, cacheReductionMethod, cacheMaxSize, cacheReductionSize)
        {
        }

        // Overloaded index operator to simplify get/set calls:
        // e.g. var value = cacheHandler[key] to get a value or cacheHandler[key] = value to set a value
        public TValue this[TKey key]
        {
            get => Get(key);
            set => Set(key, value);
        }
    }
}
