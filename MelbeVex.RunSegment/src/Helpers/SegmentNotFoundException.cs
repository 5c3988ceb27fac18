/*
 * Exception that carries the id of a segment that could not be found in its settable SegmentId
 * property.
 */
namespace MelbeVex.RunSegment.Helpers
{
    using System;

    public class SegmentNotFoundException : Exception
    {
        public SegmentNotFoundException(int segmentId)
        {
            this.SegmentId = segmentId;
        }

        public int SegmentId { get; set; }
    }
}
