/*
 * Shared Odf-related values held as settable properties (an ice resurfacing flag, season best
 * ranks and clock information), plus a get and set pair for the current EnvironmentState.
 */
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Event.Clock;
using System.Collections.Generic;
using ServiceContracts.Odf.Models;
using ServiceContracts.RunPerformance;

namespace MelbeVex.Infrastructure.Common;

public interface IOdfCache
{
	bool IsIceResurfacing { get; set; }
	IEnumerable<SeasonBestRank> SeasonBestRanks { get; set; }
	ClockInformation ClockInformation { get; set; }
	EnvironmentState GetCurrentOdfEnvironment();
	void SetCurrentOdfEnvironment(EnvironmentState state);
}
