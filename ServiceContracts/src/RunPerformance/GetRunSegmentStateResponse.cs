/*
 * Reads the run segment state with no input fields, and returns a status with a segment id and a
 * competitor id.
 */
namespace ServiceContracts.RunPerformance
{
    public class GetRunSegmentStateRequest : Request
    {
    }

    public class GetRunSegmentStateResponse : Response
    {
        public RunSegmentStatus Status { get; set; }
        public int SegmentId { get; set; }
        public int CompetitorId { get; set; }
    }
}
