/*
 * Builds a result or start-list document for one segment on top of ResultBaseClass. It computes
 * the segment's time schedule and chooses the body's result status from it. That status is then
 * passed into both extended infos creation and result creation before CreateItemList assembles the
 * body.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder
{
    public class ResultMessageSegment : ResultBaseClass, ISegmentCreator
    {
        public IExtendedInfosFactory ExtendedInfosFactory { get; set; }
        public IOfficials Officials { get; set; }
        public IResultStatus ResultStatus { get; set; }
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        public ResultMessageSegment(OdfMessageParameter odfMessageParameter) : base(odfMessageParameter)
        {
        }

        /// <summary>
        /// Without a parameter, the builder produces a DT_RESULT message.
        /// </summary>
        public ResultMessageSegment()
        {
            OdfMessageParameter = new OdfMessageParameter { MessageType = documentTypeType.DT_RESULT };
        }

        public bodyType CreateCompleteXml(Segment segment)
        {
            CreateCompleteXmlInitial(segment);

            // The calculator goes back to the factory once the schedule is built. The schedule
            // itself is used below for both the status and the results.
            var segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
            var segmentSchedule = segmentScheduleCalc.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);

            // A start list takes its status without the schedule. Otherwise the status is derived
            // from the segment's progress together with the schedule.
            Body.ResultStatus = OdfMessageParameter.IsStartList
                ? Mapper.Map<resultStatusType>(ResultStatus.GetStartListResultStatus(segment))
                : Mapper.Map<resultStatusType>(ResultStatus.GetResultStatus(segment, segmentSchedule));
            
            Body.ResultStatusSpecified = true;
            
            // The status has to be resolved before this point, because the extended infos and the
            // results both receive Body.ResultStatus.
            var extendedInfosSubElementHandler = ExtendedInfosFactory.GetExtendedInfosResult(segment, Body.ResultStatus, OdfMessageParameter);
            ExtendedInfoType = extendedInfosSubElementHandler.GetExtendedInfos();
            ExtendedInfosFactory.Dispose(extendedInfosSubElementHandler);
            OfficialType = Officials.GetOfficialsFrom(segment);
            ResultTypeList = Result.CreateResultsFor(segment, segmentSchedule, Body.ResultStatus);
            CreateItemList();
            return Body;
        }
    }
}
