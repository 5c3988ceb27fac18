/*
 * Response carrying one full segment schedule on top of the base response.
 */
namespace ServiceContracts.TimeSchedule
{
    public class GetSegmentScheduleResponse : Response
    {
        public SegmentScheduleDto SegmentSchedule { get; set; }
    }
}
