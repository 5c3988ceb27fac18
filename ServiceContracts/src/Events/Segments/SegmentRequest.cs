/*
 * Request, based on Request, naming one segment by an Identifier.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Events.Segments
{
    public class SegmentRequest : Request
    {
        public Identifier Segment { get; set; }
    }
}
