/*
 * Asks for the start list of one segment by its int id.
 */
namespace ServiceContracts.Events.Segments
{
    public class GetStartListRequest : Request
    {
        public int SegmentId { get; set; }
    }
}
