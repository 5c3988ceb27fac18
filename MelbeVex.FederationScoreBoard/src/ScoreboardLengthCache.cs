/*
 * Keeps the scoreboard name-length limits in the process-wide default MemoryCache, so every
 * instance shares them.
 */
using System.Runtime.Caching;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.FederationScoreBoard;

public class ScoreboardLengthCache : IScoreboardLengthCache
{
	private readonly MemoryCache _memoryCache = MemoryCache.Default;
	private const string CACHE_NAME = "SCBLength";
	
	public ScoreboardLengthDto GetLengthScoreboardNames()
	{
		if(_memoryCache.Contains(CACHE_NAME))
		{
			// Because of "as", a value of another type under this key comes back as null.
			return _memoryCache[CACHE_NAME] as ScoreboardLengthDto;	
		}

		// This default of 10, 15 and 25 is returned fresh each time and is never stored.
		return new()
		{
			ShortLength = 10,
			MediumLength = 15,
			LongLength = 25
		};
	}

	public void SetLengthScoreboardNames(ScoreboardLengthDto scoreboardLengthDto)
	{
		// A null argument is ignored, and any earlier value stays cached.
		if(scoreboardLengthDto != null)
		{
			_memoryCache[CACHE_NAME] = scoreboardLengthDto;
		}
	}
}
