/*
 * Enumerates three run-segment stages, from pre-segment through post-segment, with values 0 to 2.
 */
namespace MelbeVex.Ui.Infrastructure.Navigation
{
    public enum RunSegmentOrder
    { 
        PreSegment,
        RunSegment,
        PostSegment
    }
}
