namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// Targets one segment with raw layout JSON.
    /// </summary>
    public class ImportCustomLayoutRequest
    {
        public int SegmentId { get; set; }

        /// <summary>
        /// The raw JSON content.
        /// </summary>
        public string JsonContent { get; set; }
    }
}
