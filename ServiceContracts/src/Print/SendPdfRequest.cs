/*
 * Request carrying raw PDF bytes and the int id of that PDF.
 */
namespace ServiceContracts.Print
{
    public class SendPdfRequest : Request
    {
        public byte[] PdfData { get; set; }
        public int PdfId { get; set; }
    }
}
