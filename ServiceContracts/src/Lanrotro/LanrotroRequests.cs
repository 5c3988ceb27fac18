namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// Builds the results file of one local segment.
    /// </summary>
    public class GenerateSegmentResultsFileRequest
    {
        public int SegmentId { get; set; }
    }

    /// <summary>
    /// CategoryId is the federation's category id.
    /// </summary>
    public class GetCategoryRequest
    {
        public int CategoryId { get; set; }
    }

    public class GetCompetitorsRequest
    {
        public int CategoryId { get; set; }
    }

    /// <summary>
    /// SegmentId is the federation's segment id as text; it must parse as a number.
    /// </summary>
    public class GetSegmentRequest
    {
        public int CategoryId { get; set; }
        public string SegmentId { get; set; }
    }

    public class GetSegmentRulesRequest
    {
        public int CategoryId { get; set; }
        public string SegmentId { get; set; }
    }

    public class GetSegmentsRequest
    {
        public int CategoryId { get; set; }
    }

    public class GetVerificationRulesRequest
    {
        public int CategoryId { get; set; }
    }

    /// <summary>
    /// Results of a local segment given as the JSON of a results package.
    /// </summary>
    public class ImportSegmentResultsRequest
    {
        public string JsonContent { get; set; }
        public int SegmentId { get; set; }
    }

    public class SaveApiKeyRequest
    {
        public string ApiKey { get; set; }
    }

    /// <summary>
    /// Sends the results of one local segment to the federation service.
    /// </summary>
    public class SendSegmentResultsRequest
    {
        public int SegmentId { get; set; }
    }
}
