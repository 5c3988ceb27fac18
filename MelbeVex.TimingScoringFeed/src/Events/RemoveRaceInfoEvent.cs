/*
 * Prism pub/sub event whose payload names a segment by id, plus a number and a time entry type.
 */
using Prism.Events;

using MelbeVex.Infrastructure.DomainModel.TimeSchedule;

namespace MelbeVex.TimingScoringFeed.Events
{
    public class RemoveRaceInfoEvent : PubSubEvent<RemoveRaceInfoEventArgs>
    {
    }

    public class RemoveRaceInfoEventArgs
    {
        public int Number { get; set; }

        public int SegmentId { get; set; }

        public TimeEntry.Types Type { get; set; }
    }
}
