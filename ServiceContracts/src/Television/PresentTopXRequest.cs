/*
 * Names a segment by integer id and derives from no request base.
 */
namespace ServiceContracts.Television
{
    public class PresentTopXRequest
    {
        public int SegmentId { get; set; }
    }
}
