using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	/// <summary>
	/// Result builder for the team ranking of a team competition (cumulative result and ranking documents).
	/// </summary>
	public interface IResultTeam
	{
		IList<resultType> CreateResultsFor(Segment segment, SegmentSchedule segmentSchedule, resultStatusType resultStatus);
	}
}
