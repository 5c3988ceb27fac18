/*
 * Kinds of change applied to a metric; Increment is zero, the default.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Model
{
    internal enum MetricOperation
    {
        Increment = 0,
        Decrement = 1,
        Set = 2,
        Reset = 3
    }
}
