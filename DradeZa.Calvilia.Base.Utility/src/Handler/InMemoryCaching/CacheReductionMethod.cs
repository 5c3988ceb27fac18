using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    /// <summary>
    /// This remains internal because the usage is an implementation feature and not part of the specification.
    /// </summary>
    [GeneratedCode("Utility", "1.0")]
    internal enum CacheReductionMethod
    {
        KeepLastGet,
        KeepLastSet
    }
}
