/*
 * Outcome of logging a metric; Undefined is zero, the default unset value.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Model
{
    public enum MetricLoggingResult
    {
        Undefined = 0,
        Success,
        Failure
    }
}
