/*
 * Creates IExtendedInfos instances, each bound to the inputs of one message kind: a report, a
 * segment for clock or cumulative results, a current competitor result, a segment with its
 * schedule, or a segment with a result status. Dispose accepts an instance the factory produced.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.Event.Reports;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IExtendedInfosFactory
	{
		void Dispose(IExtendedInfos finder);
		IExtendedInfos GetExtendedInfoPdf(ReportInformation reportInformation);
		IExtendedInfos GetExtendedInfosClock(Segment segment);
		IExtendedInfos GetExtendedInfosCumulativeResult(Segment segment, OdfMessageParameter odfMessageParameter);
		IExtendedInfos GetExtendedInfosCurrent(CompetitorResult currentCompetitorResult);
		IExtendedInfos GetExtendedInfosCurrentNonCompetitor(Segment segment, SegmentSchedule segmentSchedule);
		IExtendedInfos GetExtendedInfosResult(Segment segment, resultStatusType resultStatus, OdfMessageParameter odfMessageParameter);
	}
}
