/*
 * Prism aggregator event that hands subscribers a SegmentParameterDto payload when published.
 */
using Prism.Events;
using ServiceContracts.Events.Segments.Parameter;

namespace MelbeVex.Ui.Competition.Events
{
    public class SegmentParameterChangedEvent : PubSubEvent<SegmentParameterDto>
    {
    }
}
