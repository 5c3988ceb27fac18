namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// The message.
    /// </summary>
    public class message
    {
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text { get; set; }
    }
}
