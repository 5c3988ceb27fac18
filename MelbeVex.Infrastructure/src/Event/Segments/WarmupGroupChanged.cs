/*
 * Prism event reporting a segment's warm-up group number along with that segment's schedule
 * status.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Segments
{
    public class WarmupGroupChanged : PubSubEvent<WarmupGroupInformation>
    {
    }

    public class WarmupGroupInformation
    {
        public Segment.ScheduleStatus ScheduleStatus { get; set; }
        public int SegmentId { get; set; }
        public int WarmupGroup { get; set; }
    }
}
