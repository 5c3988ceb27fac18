/*
 * Builds the session status list for a segment's day: each competition segment starting on the
 * same calendar date, ordered by start time, reduced to its event-level folder name and
 * screen-text status.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Welvitor.Builder
{
    using System;
    using System.Collections;
    using System.Linq;
    using Schema;
    using Interfaces;

    public class SessionSts : ISessionSts
    {
        public IFolderName FolderName { get; set; }

        public IList CreateMessage(Segment segment)
        {
            return segment.ParentCategory.ParentEvent.CompetitionSetting.GetAllSegments().Where(segmentSession => CompareDate(segmentSession.StartTime, segment.StartTime))
                .OrderBy(x => x.StartTime)
                .Select(GetSession).ToList();
        }

        private static bool CompareDate(DateTime? d1, DateTime? d2)
        {
            // Only dates are compared, so 09:00 and 21:30 on one day match; a missing start time
            // on either side never matches.
            return d1.HasValue && d2.HasValue && d1.Value.Date == d2.Value.Date; 
        }

        private WelvitorSessionDto GetSession(Segment segment)
        {
            var result = new WelvitorSessionDto
            {
                FolderName = FolderName.GetEventLevel(segment),
                Status = segment.SegmentStatus.GetDescription(OutputDescriptionType.ScreenText)
            };

            return result;
        }
    }
}
