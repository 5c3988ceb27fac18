/*
 * Shape of a query result; Matrix is zero, so it is the default value.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Enumeration
{
    public enum QueryResultType
    {
        Matrix,
        Vector,
        Scalar,
        String,
    }
}
