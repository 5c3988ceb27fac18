/*
 * Success or Error outcome of a query; Success is zero, the default.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Enumeration
{
    public enum QueryResultStatus
    {
        Success,
        Error
    }
}
