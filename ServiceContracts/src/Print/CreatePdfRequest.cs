/*
 * Describes a PDF report job. CreatePdfRequest holds the shared print options, and three
 * subclasses narrow it to a competition, a category or a segment. CreatePdfResponse extends the
 * request, so each result returns with every option that produced it plus the generated file data
 * and names.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Print
{
    /// <summary>
    /// Category scope carries both the category and its competition identifiers, where the
    /// competition subclass carries only the latter.
    /// </summary>
    public class CreatePdfCategoryRequest : CreatePdfRequest
    {
        public Identifier CategoryId { get; set; }

        public Identifier CompetitionId { get; set; }
    }

    public class CreatePdfCompetitionRequest : CreatePdfRequest
    {
        public Identifier CompetitionId { get; set; }
    }

    public class CreatePdfRequest : Request
    {
        public string Comment { get; set; }
        public int Correction { get; set; }
        public int GroupId { get; set; }
        public int GroupOrder { get; set; }
        public bool IsFontResizeable { get; set; }
        public string Message { get; set; }
        public PrintTable PrintThat { get; set; }
        public ReportResizeBy ResizeBy { get; set; }
        public bool RevisedFlag { get; set; }
        public bool TestFlag { get; set; }
        public int Version { get; set; }
    }

    /// <summary>
    /// Extends CreatePdfRequest rather than Response, so each returned PDF echoes the options that
    /// produced it. It adds two separate byte arrays, PdfData and CpData, and gives the file name
    /// both with and without its version.
    /// </summary>
    public class CreatePdfResponse : CreatePdfRequest
    {
        public PrintActionType ActionType { get; set; }
        public byte[] CpData { get; set; }
        public int CurrentPdfId { get; set; }
        public bool IsLast { get; set; }
        public string Name { get; set; }

        public int NumberOfCopies { get; set; }
        public string OrisCode { get; set; }
        public byte[] PdfData { get; set; }
        public string PdfFileName { get; set; }
        public string PdfFileNameWithVersion { get; set; }
        public string ResultSystemCode { get; set; }
    }

    public class CreatePdfSegmentRequest : CreatePdfRequest
    {
        public Identifier CategoryId { get; set; }
        public Identifier CompetitionId { get; set; }
        /// <summary>
        /// CompetitorId is a plain int, while the other scope fields here are Identifier objects.
        /// </summary>
        public int CompetitorId { get; set; }
        public Identifier SegmentId { get; set; }
    }
}
