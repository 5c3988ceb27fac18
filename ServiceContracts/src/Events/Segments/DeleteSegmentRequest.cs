/*
 * Request, based on Request, naming the segment to delete by its int id.
 */
namespace ServiceContracts.Events.Segments
{
    public class DeleteSegmentRequest : Request
    {
        public int Id { get; set; }
    }
}
