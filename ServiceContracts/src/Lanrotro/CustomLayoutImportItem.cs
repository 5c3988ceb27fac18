/*
 * Carries one segment's result in a custom-layout listing: its ids and name, an optional HTTP
 * status, whether it saved, and a message.
 */
namespace ServiceContracts.Lanrotro
{
    public class CustomLayoutImportItem
    {
        public int SegmentId { get; set; }

        public string SegmentName { get; set; }

        public string ExternalSegmentId { get; set; }

        public int? HttpStatusCode { get; set; }

        public bool Saved { get; set; }

        public string Message { get; set; }
    }
}
