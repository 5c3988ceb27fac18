/*
 * Response carrying a full segment schedule rather than the save form.
 */
namespace ServiceContracts.TimeSchedule
{
    public class SaveSegmentScheduleResponse : Response
    {
        public SegmentScheduleDto SegmentSchedule { get; set; }
    }
}
