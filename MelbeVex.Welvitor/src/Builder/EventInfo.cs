/*
 * Wraps one event info record for the constructor's segment in a single-item list. Its code fields
 * are fixed-width slices of the segment's result system code, the venue comes from common codes
 * built for the competition type, and the warm-up count and result status come from a time
 * schedule calculated for the segment. Objects made by both factories are handed back to them once
 * read.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Welvitor.Builder
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using global::MelbeVex.Infrastructure.CommonCodes;
    using global::MelbeVex.Infrastructure.Common;
    using global::MelbeVex.Infrastructure.DomainModel;
    using global::MelbeVex.Infrastructure.DomainModel.Competition;
    using global::MelbeVex.Infrastructure.DomainModel.TimeSchedule;
    using global::MelbeVex.Welvitor.Schema;
    using Interfaces;

    public class EventInfo : ISegmentCreator
    {
        /// <summary>
        /// CreateMessage uses all of these injected properties, so each must be set before it is
        /// called.
        /// </summary>
        public ICommonCodesFactory CommonCodesFactory { get; set; }

        public IResultStatus ResultStatus { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }

        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        public EventInfo(Segment segment)
        {
            _segment = segment;
        }

        public IList CreateMessage()
        {
            return new List<WelvitorEventInfoDto> { GetEventInfo() };
        }

        private WelvitorEventInfoDto GetEventInfo()
        {
            // The code must hold at least 34 characters: the initializer reads 0-2 as discipline,
            // 3 as gender, 4-21 as event code, 22-25 as phase and 26-33 as event unit, and
            // Substring throws on a shorter string.
            var disciplineEventCode = ResultSystemCode.GetFrom(_segment, false);
            var commonCodes = CommonCodesFactory.CreateCommonCodes(_segment.ParentCategory.ParentEvent.CompetitionSetting.CompetitionType);
            var segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
            var segmentScheduleDto = segmentScheduleCalc.CreateTimeSchedule(_segment); 
            SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);
            var resultStatus = string.Empty;
            // Result status stays empty unless some competitor has a start number above zero.
            if (_segment.CompetitorResults.Any(x => x.StartNumber>0))
            {
                resultStatus = ResultStatus.GetResultStatus(_segment, segmentScheduleDto).ToString();
            }

            var result = new WelvitorEventInfoDto
            {
                Discipline = disciplineEventCode.Substring(0, 3),
                EventCode = disciplineEventCode.Substring(4, 18),
                CompetitionPhase = disciplineEventCode.Substring(22, 4),
                EventUnit = disciplineEventCode.Substring(26, 8),
                Gender = disciplineEventCode.Substring(3, 1),
                Venue = commonCodes.GetVenueCode(),
                CompetitionStatus = _segment.SegmentStatus.GetDescription(OutputDescriptionType.ScreenText),
                WarmupGroups = GetWarmUpGroups(segmentScheduleDto),
                ResultStatus = resultStatus
            };

            CommonCodesFactory.Dispose(commonCodes);
            
            return result;
        }

        private static string GetWarmUpGroups(SegmentSchedule segmentScheduleDto)
        {
            // A null Times collection gives "0"; otherwise warm-up entries are counted, so three
            // Warmup entries among five give "3".
            var groups = 0;
            if (segmentScheduleDto.Times != null)
            {
                groups += segmentScheduleDto.Times.Count(timeEntryDto => timeEntryDto.Type == TimeEntry.Types.Warmup);
            }
            return groups.ToString();
        }

        private readonly Segment _segment;
    }
}
