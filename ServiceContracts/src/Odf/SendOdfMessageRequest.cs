/*
 * Message content paired with its int message id.
 */
namespace ServiceContracts.Odf
{
    public class SendOdfMessageRequest
    {
        public int MessageId { get; set; }

        public string MessageContent { get; set; }
    }
}
