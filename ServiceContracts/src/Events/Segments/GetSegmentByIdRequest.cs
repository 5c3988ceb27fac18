/*
 * Request that names one segment, by its identifier, to look up.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Events.Segments
{
    public class GetSegmentByIdRequest : Request
    {
        public Identifier Segment { get; set; }
    }
}
