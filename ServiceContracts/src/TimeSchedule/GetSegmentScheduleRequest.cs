/*
 * Request selecting one segment's schedule by integer segment id.
 */
namespace ServiceContracts.TimeSchedule
{
    public class GetSegmentScheduleRequest : Request
    {
        public int SegmentId { get; set; }
    }
}
