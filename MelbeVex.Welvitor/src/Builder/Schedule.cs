/*
 * Lists every segment of the competition sharing the given segment's session number, the given
 * segment included, ordered by start time, each as schedule fields sliced from its result system
 * code.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Welvitor.Builder
{
    using System.Collections;
    using System.Linq;
    using global::MelbeVex.Infrastructure.Common;
    using Schema;
    using Interfaces;

    public class Schedule : ISegmentCreator
    {
        public IResultSystemCode ResultSystemCode { get; set; }

        public Schedule(Segment segment)
        {
            _segment = segment;
        }

        public IList CreateMessage()
        {
            return _segment.ParentCategory.ParentEvent.CompetitionSetting.GetAllSegments().Where(segment => segment.SessionNumber.Equals(_segment.SessionNumber))
                .OrderBy(x => x.StartTime)
                .Select(GetSchedule).ToList();
        }

        private WelvitorScheduleDto GetSchedule(Segment segment)
        {
            // Same fixed-width layout as event info: gender at 3, event code at 4-21, phase at
            // 22-25 and unit at 26-33; the discipline slice is not copied.
            var code = ResultSystemCode.GetFrom(segment, false);
            var result = new WelvitorScheduleDto
            {
                EventCode = code.Substring(4, 18),
                CompetitionPhase = code.Substring(22, 4),
                EventUnit = code.Substring(26, 8),
                Gender = code.Substring(3, 1)
            };

            return result;
        }

        private readonly Segment _segment;
    }
}
