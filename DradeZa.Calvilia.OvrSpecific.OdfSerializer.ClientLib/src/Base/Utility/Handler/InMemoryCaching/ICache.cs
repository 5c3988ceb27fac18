using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    [GeneratedCode("Utility", "1.0")]
    internal interface ICache
    {
        /// <summary>
        /// Invalidates all cache entries for this cache handler, forcing the cache handler to reretrieve all items
        /// from the underlying datastore next access.
        /// </summary>
        void InvalidateAllCacheEntries();
    }
}
