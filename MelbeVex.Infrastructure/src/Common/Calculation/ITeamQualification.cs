/*
 * Calculate takes no arguments; the only inputs declared here are the Segment and TeamRank list
 * given to SetProperties.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common.Calculation;

public interface ITeamQualification
{
	void Calculate();
	void SetProperties(Segment currentSegment, IList<TeamRank> teamRanks);
}
