/*
 * Builds the body of a live message for a segment, with the result status fixed to LIVE. The
 * content depends on which competitor result the run segment cache marks as current. If that
 * result is found in the segment, extended infos and results are built for it. If not, only
 * non-competitor extended infos are built from the segment and its schedule, and ResultTypeList is
 * not assigned here.
 */
using System.Linq;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public class CurrentMessageSegment : ResultBaseClass, ISegmentCreator {
    public IExtendedInfosFactory    ExtendedInfosFactory    { get; set; }
    public IRunSegmentCache          RunSegmentCache          { get; set; }
    public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

    public CurrentMessageSegment() {
        OdfMessageParameter = new OdfMessageParameter {
            MessageType = documentTypeType.DT_CURRENT
        };
    }

    public CurrentMessageSegment(OdfMessageParameter odfMessageParameter)
        : base(odfMessageParameter) { }

    public bodyType CreateCompleteXml(Segment segment) {
        // Initialisation uses the segment itself, not its parent category.
        CreateCompleteXmlInitial(segment);

        var sch = SegmentScheduleCalcFactory.Create();
        var scheduleSegment = sch.CreateTimeSchedule(segment);
        SegmentScheduleCalcFactory.Dispose(sch);
        
        Body.ResultStatus = resultStatusType.LIVE;
        Body.ResultStatusSpecified = true;

        var competitorResult = GetCurrentCompetitor(segment);
        IExtendedInfos currentCompetitor;
        // A null result means either that no result in the segment has the cached id or that the
        // segment has no competitor results.
        if (competitorResult != null) {
            currentCompetitor = ExtendedInfosFactory.GetExtendedInfosCurrent(competitorResult);
            ResultTypeList = Result.CreateResultsFor(competitorResult, scheduleSegment);
        } else {
            // Only this branch needs the schedule for extended infos. The competitor branch uses
            // the schedule for its results instead.
            currentCompetitor = ExtendedInfosFactory.GetExtendedInfosCurrentNonCompetitor(segment, scheduleSegment);
        }

        ExtendedInfoType = currentCompetitor.GetExtendedInfos();
        CreateItemList();
        // The extended-info helper is disposed only after its infos have been read and the item
        // list has been built.
        ExtendedInfosFactory.Dispose(currentCompetitor);
        return Body;
    }

    private CompetitorResult GetCurrentCompetitor(Segment segment) {
        // The cached id is fetched inside the predicate, once for each result checked. The first
        // match wins, and the method returns null when nothing matches.
        return segment.CompetitorResults.FirstOrDefault(x => x.Id == RunSegmentCache.GetCurrentCompetitorResultId());
    }
}
