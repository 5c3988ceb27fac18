/*
 * Prism event whose payload reports an ice resurfacing count together with the segment's schedule
 * status, the segment id and the warm-up group.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using Prism.Events;

namespace MelbeVex.Infrastructure.Event.Segments
{
    public class IceResurfacingChanged : PubSubEvent<IceResurfacingInformation>
    {
    }

    public class IceResurfacingInformation
    {
        public int IceResurfacing { get; set; }
        public Segment.ScheduleStatus ScheduleStatus { get; set; }
        public int SegmentId { get; set; }
        public int WarmupGroup { get; set; }
    }
}
