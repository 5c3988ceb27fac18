/*
 * Requests the start list of one segment, and the reply wraps a StartListChanges payload.
 */
using ServiceContracts.Publisher;

namespace ServiceContracts.RunPerformance
{
    public class GetRunSegmentStartListRequest : Request
    {
        public int SegmentId { get; set; }
    }

    public class GetRunSegmentStartListResponse : Request
    {
        public StartListChanges StartList { get; set; }
    }
}
