namespace MelbeVex.Ui.RestApi.ViewModels
{
    /// <summary>
    /// Represents a segment item for display in the UI grid
    /// </summary>
    public class SegmentItem
    {
        /// <summary>
        /// Internal segment ID (SegId as GUID string)
        /// </summary>
        public string SegmentId { get; set; }

        /// <summary>
        /// LANROTRO external segment ID
        /// </summary>
        public string ExternalSegmentId { get; set; }

        /// <summary>
        /// Display name for the segment (SegDescription)
        /// </summary>
        public string DisplayName { get; set; }
    }
}
