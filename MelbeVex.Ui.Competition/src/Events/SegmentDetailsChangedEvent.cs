/*
 * Prism aggregator event that hands subscribers a SegmentDetailDto payload when published.
 */
using Prism.Events;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Competition.Events
{
    public class SegmentDetailsChangedEvent : PubSubEvent<SegmentDetailDto>
    {
    }
}
