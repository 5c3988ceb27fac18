using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Event.Clock;
using ServiceContracts.Odf.Models;

namespace MelbeVex.Odf;

/// <summary>
/// The feed's state shared by the message builders (registered as a singleton): the last clock
/// tick, the ice resurfacing flag, the season best ranks and the feed environment, which starts as
/// test until the user switches it.
/// </summary>
public class Cache : IOdfCache
{
    private readonly object _lock = new();
    private EnvironmentState _environmentState = EnvironmentState.T;

    public bool IsIceResurfacing { get; set; }

    public IEnumerable<SeasonBestRank> SeasonBestRanks { get; set; }

    public ClockInformation ClockInformation { get; set; }

    public EnvironmentState GetCurrentOdfEnvironment()
    {
        lock (_lock)
        {
            return _environmentState;
        }
    }

    public void SetCurrentOdfEnvironment(EnvironmentState state)
    {
        lock (_lock)
        {
            _environmentState = state;
        }
    }
}
