/*
 * Turns a sequence of Competitor objects into a sequence of SeasonBestRank entries.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Infrastructure.Common.Calculation;

public interface ISeasonBestRankingCalc
{
	IEnumerable<SeasonBestRank> Calculate(IEnumerable<Competitor> competitors);
}
