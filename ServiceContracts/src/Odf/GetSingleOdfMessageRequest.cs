/*
 * Asks for one Odf message by its int id.
 */
namespace ServiceContracts.Odf
{
    public class GetSingleOdfMessageRequest
    {
        public int OdfMessageId { get; set; }
    }
}
