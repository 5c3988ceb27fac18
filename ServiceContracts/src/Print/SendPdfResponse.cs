/*
 * Reply carrying one Result flag; it derives from Request.
 */
namespace ServiceContracts.Print
{
    public class SendPdfResponse : Request
    {
        public bool Result { get; set; }
    }
}
