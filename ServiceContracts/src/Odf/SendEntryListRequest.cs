namespace ServiceContracts.Odf
{
    /// <summary>
    /// Sends the entry list of one category.
    /// </summary>
    public class SendEntryListRequest : Request
    {
        /// <summary>
        /// category to send entry list
        /// </summary>
        public int CategoryId { get; set; }
    }
}
