/*
 * Kinds of schedule entries; Competitor is 0 and the default.
 */
namespace ServiceContracts.TimeSchedule
{
    public enum TimeEntryType
    {
        Competitor,
        Warmup,
        IceResurfacing
    }
}
