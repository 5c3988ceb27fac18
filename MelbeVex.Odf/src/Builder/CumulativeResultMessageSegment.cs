/*
 * Builds the body of a cumulative-result message for one segment, starting from a header set up
 * from the segment's parent category by the base class. It works out the segment's time schedule,
 * attaches extended infos, and then picks team or non-team status and result helpers from the
 * parent event's team flag. The chosen result status is passed into result creation, so the status
 * must be set before the results are built. CreateItemList runs last to put the collected pieces
 * together, and each helper taken from a factory is handed back to that factory's Dispose after
 * use.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public class CumulativeResultMessageSegment : ResultBaseClass, ISegmentCreator {
    public IExtendedInfosFactory  ExtendedInfosFactory       { get; set; }
    public IResultStatusCumulativeFactory ResultStatusCumulativeFactory { get; set; }
    public ISegmentScheduleCalcFactory  SegmentScheduleCalcFactory  { get; set; }
    public IResultTeam            TeamResult                 { get; set; }

    /// <summary>
    /// The parameterless constructor fixes the message type to cumulative result. The other
    /// constructor takes the caller's parameter as given.
    /// </summary>
    public CumulativeResultMessageSegment() {
        OdfMessageParameter = new OdfMessageParameter {
            MessageType = documentTypeType.DT_CUMULATIVE_RESULT
        };
    }

    public CumulativeResultMessageSegment(OdfMessageParameter odfMessageParameter)
        : base(odfMessageParameter) { }

    public bodyType CreateCompleteXml(Infrastructure.DomainModel.Competition.Segment segment) {
        // Initialisation uses the parent category, not the segment, unlike the current-message
        // builder.
        CreateCompleteXmlInitial(segment.ParentCategory);

        Body.ResultStatusSpecified = true;

        // The schedule is computed once and reused for both the status and the results below, so
        // the helper can be disposed straight away.
        var sch = SegmentScheduleCalcFactory.Create();
        var scheduleSegment = sch.CreateTimeSchedule(segment);
        SegmentScheduleCalcFactory.Dispose(sch);
        
        var res = ExtendedInfosFactory.GetExtendedInfosCumulativeResult(segment, OdfMessageParameter);
        // A null helper from the factory leaves ExtendedInfoType null, and that null is still
        // passed to Dispose.
        ExtendedInfoType = res?.GetExtendedInfos();
        ExtendedInfosFactory.Dispose(res);

        // A missing parent event counts as non-team.
        if (segment.ParentCategory.ParentEvent?.IsTeamCompetition ?? false) {
            var resTeam = ResultStatusCumulativeFactory.GetResultStatusCumulativeTeam();
            // For a start list the status comes from the segment alone. Otherwise it comes from
            // the segment together with its schedule.
            Body.ResultStatus = OdfMessageParameter.IsStartList
                ? Mapper.Map<resultStatusType>(resTeam.GetStartListResultStatus(segment))
                : Mapper.Map<resultStatusType>(resTeam.GetResultStatus(segment, scheduleSegment));
            ResultStatusCumulativeFactory.Dispose(resTeam);
            
            // Reads Body.ResultStatus, so the status assignment above has to come first.
            ResultTypeList = TeamResult.CreateResultsFor(segment, scheduleSegment, Body.ResultStatus);
        } else {
            var resStatus = ResultStatusCumulativeFactory.GetResultStatusCumulativeNonTeam();
            Body.ResultStatus = OdfMessageParameter.IsStartList
                ? Mapper.Map<resultStatusType>(resStatus.GetStartListResultStatus(segment))
                : Mapper.Map<resultStatusType>(resStatus.GetResultStatus(segment, scheduleSegment));
            ResultStatusCumulativeFactory.Dispose(resStatus);
            ResultTypeList = Result.CreateResultsFor(segment, scheduleSegment, Body.ResultStatus);
        }

        CreateItemList();
        return Body;
    }
}
