/*
 * Selects a segment by id; unlike most requests here, it does not derive from Request.
 */
namespace ServiceContracts.RunPerformance
{
    public class SelectSegmentRequest
    {
        public int SegmentId { get; set; }
    }
}
