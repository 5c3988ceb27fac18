/*
 * Response that names the imported segment by its id and its name.
 */
namespace ServiceContracts.Lanrotro
{
    public class ImportCustomLayoutResponse : Response
    {
        public int SegmentId { get; set; }

        public string SegmentName { get; set; }
    }
}
