/*
 * Prism pub/sub event whose only payload is the id of a segment.
 */
using Prism.Events;

namespace MelbeVex.TimingScoringFeed.Events
{
    public class RemoveProgressInfoEvent : PubSubEvent<RemoveProgressInfoEventArgs>
    {
    }

    public class RemoveProgressInfoEventArgs
    {
        public int SegmentId { get; set; }
    }
}
