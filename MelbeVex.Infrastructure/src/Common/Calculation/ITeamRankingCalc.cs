/*
 * Two parameterless calculations, each returning a sequence of TeamRank.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common.Calculation;

public interface ITeamRankingCalc
{
	IEnumerable<TeamRank> Calculate();
	IEnumerable<TeamRank> CalculateQualification();
}
