namespace ServiceContracts.Odf
{
    /// <summary>
    /// Paged query for stored ODF messages, filtered by type string and send status.
    /// </summary>
    public class GetOdfMessageRequest
    {
        /// <summary>
        /// Which kind of odf message should be checked
        /// </summary>
        public string TypeFilter { get; set; }

        /// <summary>
        /// Page position, paired with PageSize; the base is not fixed in this contract.
        /// </summary>
        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        /// <summary>
        /// Which kind of odf message should be checked
        /// </summary>
        public OdfSelection Selection { get; set; }

        /// <summary>
        /// Filter on whether messages were already sent, not sent, or both.
        /// </summary>
        public enum OdfSelection { AllMessages, SendMessages, UnsendMessages, MessageHeader,
}
    }
}
