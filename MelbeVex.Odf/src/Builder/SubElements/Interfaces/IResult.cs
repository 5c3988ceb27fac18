/*
 * Builds schema result lists either for a whole segment with a given result status or for a single
 * competitor result; both overloads also take the segment schedule. The interface is tagged for
 * result, current, local on and off, and participant documents.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	[OdfMessageType(new[] { documentTypeType.DT_RESULT, documentTypeType.DT_CURRENT, documentTypeType.DT_LOCAL_ON,
		documentTypeType.DT_LOCAL_OFF, documentTypeType.DT_PARTIC, documentTypeType.DT_PARTIC_UPDATE })]
	public interface IResult
	{
		IList<resultType> CreateResultsFor(Segment segment, SegmentSchedule segmentSchedule, resultStatusType resultStatus);
		IList<resultType> CreateResultsFor(CompetitorResult competitorResult, SegmentSchedule segmentSchedule);
	}
}
