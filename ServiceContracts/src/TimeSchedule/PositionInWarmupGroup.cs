/*
 * Marks an entry as first, last or neither in a warmup group; None is 0.
 */
namespace ServiceContracts.TimeSchedule
{
    public enum PositionInWarmupGroup
    {
        None,
        First,
        Last
    }
}
