/*
 * Returns a segment as a full SegmentDetailDto named Detail.
 */
namespace ServiceContracts.Events.Segments
{
    public class SaveSegmentResponse : Response
    {
        public SegmentDetailDto Detail { get; set; }
    }
}
