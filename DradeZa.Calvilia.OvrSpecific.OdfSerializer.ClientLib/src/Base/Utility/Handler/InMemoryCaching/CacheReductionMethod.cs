using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    /// <summary>
    /// Defines what happens when a cache is full and an additional item needs to be added to the cache.
    /// </summary>
    [GeneratedCode("Utility", "1.0")]
    internal enum CacheReductionMethod
    {
        /// <summary>
        /// The oldest accessed object is overwritten.
        /// </summary>
        KeepLastGet,

        /// <summary>
        /// The first object that was set is overwritten.
        /// </summary>
        KeepLastSet,
    }
}
