/*
 * Stores scoreboard name lengths in the process-wide default MemoryCache under a single key. When
 * nothing has been saved, it falls back to fixed lengths.
 */
using System.Runtime.Caching;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.ScoreBoard;

public class ScoreboardLengthCache : IScoreboardLengthCache
{
    private readonly MemoryCache _memoryCache = MemoryCache.Default;
    const string CacheName = "SCBLength";
    
    /// <summary>
    /// Read Cache
    /// </summary>
    public ScoreboardLengthDto GetLengthScoreboardNames()
    {
        if (_memoryCache.Contains(CacheName))
        {
            // The as cast yields null if something of a different type was stored under the same
            // key.
            return _memoryCache[CacheName] as ScoreboardLengthDto;
        }
        else
        {
            // These defaults are built fresh on each call and are never written to the cache.
            return new ScoreboardLengthDto
            {
                ShortLength = 10,
                MediumLength = 15,
                LongLength = 25
            };
        }
    }
    
    /// <summary>
    /// Save Cache
    /// </summary>
    public void SetLengthScoreboardNames(ScoreboardLengthDto scoreboardLengthDto)
    {
        // A null argument is ignored, so any previously saved lengths are kept.
        if (scoreboardLengthDto != null)
        {
            _memoryCache[CacheName] = scoreboardLengthDto;
        }
    }
}
