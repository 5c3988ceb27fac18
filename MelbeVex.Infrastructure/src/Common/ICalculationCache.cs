using MelbeVex.Infrastructure.Common.Calculation;

namespace MelbeVex.Infrastructure.Common
{
    /// <summary>
    /// For speed up recalculation we cache calculated executed program values (elements) global
    /// because Ice dance and synchronized skating are calculate the program many times 
    /// For each connection we need to clear the cache because the results can 
    /// be changed after calculating with an expert.
    /// </summary>
    public interface ICalculationCache
    {
        /// <summary>
        /// Entries are keyed by result id. The cache is meant to be cleared per connection because
        /// an expert can change results.
        /// </summary>
        void AddOrUpdate(int resultId, ExecutedProgramValue executedProgramValue);
        int GetCount();
        bool CacheScores { get; }
        ExecutedProgramValue GetValue(int resultId);
        /// <summary>
        /// useCache defaults to false, so a call without arguments disables caching.
        /// </summary>
        void SetCacheScores(bool useCache = false);
    }
}
