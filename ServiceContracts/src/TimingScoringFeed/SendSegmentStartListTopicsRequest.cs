/*
 * Names a segment by integer id and derives from no request base.
 */
namespace ServiceContracts.TimingScoringFeed
{
    public class SendSegmentStartListTopicsRequest
    {
        public int SegmentId { get; set; }
    }
}
