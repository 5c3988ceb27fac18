/*
 * Sends a competitor id and a segment id to update the run segment state.
 */
namespace ServiceContracts.RunPerformance
{
    public class UpdateRunSegmentStateRequest : Request
    {
        public int CompetitorId { get; set; }

        public int SegmentId { get; set; }
    }
}
