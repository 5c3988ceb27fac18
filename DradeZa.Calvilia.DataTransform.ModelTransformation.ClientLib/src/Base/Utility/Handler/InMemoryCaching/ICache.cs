namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    using System.CodeDom.Compiler;

    [GeneratedCode("Utility", "1.0")]
    internal interface ICache
    {
        void InvalidateAllCacheEntries();
    }

    [GeneratedCode("Utility", "1.0")]
    internal interface ICacheHandler<in TKey, TValue> : ICache
    {
        TValue Get(TKey key, bool forceReadFromDatastore);

        void Set(TKey key, TValue value);

        void Remove(TKey key);

        TValue this[TKey key] { get; set; }
    }
}
