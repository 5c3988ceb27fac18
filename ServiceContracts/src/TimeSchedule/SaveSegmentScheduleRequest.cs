/*
 * Wraps schedule settings with flags for updating outputs and setting no-times-calculated.
 */
namespace ServiceContracts.TimeSchedule
{
    public class SaveSegmentScheduleRequest : Request
    {
        public SaveSegmentScheduleDto SaveSegmentSchedule { get; set; }
        public bool UpdateOutputs { get; set; }
        public bool SetNoTimesCalculatedFlag { get; set; }
    }
}
