/*
 * Factory contract: Create builds an ITeamRankingCalc for a Segment, and Dispose takes it back.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common.Calculation;

public interface ITeamRankingCalcFactory
{
	ITeamRankingCalc Create(Segment segment);
	void Dispose(ITeamRankingCalc calc);
}
