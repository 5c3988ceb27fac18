/*
 * One Odf message: its int identifier and its text.
 */
namespace ServiceContracts.Odf
{
    public class OdfResponse
    {
        public int MessageIdentifier { get; set; }
        public string OdfMessage { get; set; }
    }
}
