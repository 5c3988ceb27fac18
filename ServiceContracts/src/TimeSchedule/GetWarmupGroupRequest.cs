/*
 * Request selecting warmup groups by an integer segment id.
 */
namespace ServiceContracts.TimeSchedule
{
    public class GetWarmupGroupRequest : Request
    {
        public int SegmentId { get; set; }
    }
}
