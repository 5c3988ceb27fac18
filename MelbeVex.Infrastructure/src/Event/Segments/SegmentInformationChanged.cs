/*
 * Prism event reporting, for one segment id, the clock type and the kind of segment change.
 */
using ServiceContracts.RunPerformance;

namespace MelbeVex.Infrastructure.Event.Segments;

public class SegmentInformationChanged : Prism.Events.PubSubEvent<SegmentInformation>
{
}

public class SegmentInformation
{
    public ClockType ClockType { get; set; }
    public SegmentChangeType SegmentChange { get; set; }
    public int SegmentId { get; set; }
}
