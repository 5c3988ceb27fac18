/*
 * Builds single extended result entries for cumulative output: one per segment and competitor
 * (valueCounted defaults to true), one for FNR, and one from a team's total qualification points.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IExtendedResultCumulative
	{
		extendedResultsDataType GetExtendedResult(Segment segment, Infrastructure.DomainModel.Athletes.Competitor competitor, bool valueCounted = true);
		extendedResultsDataType GetExtendedResultByFnr();
		extendedResultsDataType GetExtendedResultByQualificationPoints(int teamRankTotalTeamPoints);
	}
}
