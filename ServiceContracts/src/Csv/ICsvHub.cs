/*
 * Creates one CSV for a segment and reports the outcome as a plain Response.
 */
namespace ServiceContracts.Csv
{
    public interface ICsvHub
    {
        Response CreateSegmentOacCsv(CreateSegmentOacCsvRequest request);
    }
}
