using System.Collections.Generic;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
	[System.CodeDom.Compiler.GeneratedCode("Utility", "1.0")]
    internal interface ICacheHandler<in TKey, TValue> : ICache
    {
        #region Functions

        TValue Get(TKey key, bool forceReadFromDatastore);
        void Set(TKey key, TValue value);
        void Remove(TKey key);

        #endregion

        #region IEnumerable Members

        TValue this[TKey key] { get; set; } //Provide array/indexer syntax

        #endregion
    }

    [System.CodeDom.Compiler.GeneratedCode("Utility", "1.0")]
    internal interface ICache
    {
        void InvalidateAllCacheEntries();
    }
}
