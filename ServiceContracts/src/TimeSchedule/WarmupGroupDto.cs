/*
 * Pairs a warmup group number with an integer count.
 */
namespace ServiceContracts.TimeSchedule
{
    public class WarmupGroupDto
    {
        public int GroupNumber { get; set; }
        public int GroupCount { get; set; }
    }
}
