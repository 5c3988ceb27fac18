/*
 * Deletes results through two calls, one of them scoped to a segment.
 */
namespace ServiceContracts.Events
{
    public interface IResultClearer
    {
        Response DeleteResults(DeleteResultsRequest request);

        Response DeleteSegmentResults(DeleteSegmentResultsRequest request);
    }
}
