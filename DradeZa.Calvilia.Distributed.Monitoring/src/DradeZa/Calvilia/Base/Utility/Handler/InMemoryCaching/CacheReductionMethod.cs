namespace DradeZa.Calvilia.Base.Utility.Handler.InMemoryCaching
{
	using System.CodeDom.Compiler;

		/// <summary>
	/// enum defining a cache reduction strategy after reaching the max depth
	/// </summary>
	[GeneratedCode("Utility", "1.0")]
    internal enum CacheReductionMethod
	{
		/// <summary>
		/// strategy identifier for when the strategy is to delete the last requested item (so to keep the last set operation)
		/// </summary>
		KeepLastGet,
        /// <summary>
        /// strategy identifier for when the strategy is to delete the last set item (so to keep the get operations)
        /// </summary>
        KeepLastSet
    }
}
