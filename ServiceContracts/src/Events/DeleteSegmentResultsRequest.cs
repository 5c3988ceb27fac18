/*
 * Carries the int segment id whose results are to be deleted.
 */
namespace ServiceContracts.Events
{
    public class DeleteSegmentResultsRequest
    {
        public int SegmentId { get; set; }
    }
}
