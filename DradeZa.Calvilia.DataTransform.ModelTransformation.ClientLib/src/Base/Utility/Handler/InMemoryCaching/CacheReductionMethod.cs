namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
    using System.CodeDom.Compiler;


    [GeneratedCode("Utility", "1.0")]
    internal enum CacheReductionMethod
    {
        KeepLastGet = 0,
        KeepLastSet,

    }
}
