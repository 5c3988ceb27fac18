/*
 * Print contract, plus the enums that steer output. PDFs can be created for a competition,
 * category, segment or one segment competitor, re-created, sent, or bundled into a result book.
 * The hub also reads report history and reads and saves list-tool settings, output groups and PDF
 * header/footer settings.
 */
using System.ComponentModel;

namespace ServiceContracts.Print
{
    /// <summary>
    /// print Interface
    /// </summary>
    public interface IPrintHub
    {
        CreatePdfResponse CreatePdfCategory(CreatePdfCategoryRequest createPdfRequest);

        CreatePdfResponse CreatePdfCompetition(CreatePdfCompetitionRequest createPdfRequest);

        CreatePdfResponse CreatePdfSegment(CreatePdfSegmentRequest createPdfRequest);

        /// <summary>
        /// Uses the same request type as CreatePdfSegment.
        /// </summary>
        CreatePdfResponse CreatePdfSegmentCompetitor(CreatePdfSegmentRequest createPdfRequest);

        Response CreateResultBook(CreateResultBookRequest request);

        /// <summary>
        /// GetLastReport and GetReportHistory take the same request type, but one returns a PDF
        /// response and the other a history response.
        /// </summary>
        CreatePdfResponse GetLastReport(GetLastReportRequest request);

        ListToolSettingsResponse GetListToolSettings(Request request);

        GetOutputGroupByIdResponse GetOutputGroupById(GetOutputGroupByIdRequest request);

        GetOutputGroupsResponse GetOutputGroups(GetOutputGroupsRequest request);

        GetPdfHeaderFooterSettingsResponse GetPdfHeaderFooterSettings(GetPdfHeaderFooterSettingsRequest request);

        GetLastReportResponse GetReportHistory(GetLastReportRequest request);

        CreatePdfResponse ReCreatePdf(ReCreatePdfRequest reCreatePdfRequest);

        ListToolSettingsResponse SaveListToolSettings(ListToolSettingsRequest request);

        Response SaveOutputGroups(SaveOutputGroupsRequest request);

        SendPdfResponse SendPdf(SendPdfRequest sendPdfRequest);

        Response SetPdfHeaderFooterSettings(SetPdfHeaderFooterSettingsRequest request);
    }

    /// <summary>
    /// Level that an output is produced for.
    /// </summary>
    public enum OutputLevel
    {
        Competition,

        Category,

        Segment,

        Skater,

        Association,
    }

    public enum OutputMode
    {
        Print,

        Pdf,
    }

    public enum PaperSizeType
    {
        /// <summary>
        /// None is 0 and so is the default paper size.
        /// </summary>
        [Description("None")]
        None,

        [Description("A4")]
        A4,

        [Description("Letter")]
        Letter,
    }

    /// <summary>
    /// How a print job is carried out, from direct printing to saving as a file.
    /// </summary>
    public enum PrintActionType
    {
        Direct,

        DirectInGroup,

        Preview,

        DirectWithPreview,

        SaveAsFile,
    }

    public enum PrintApproach
    {
        [Description("Internal")]
        Internal,

        [Description("List Tool")]
        ListTool,

        /// <summary>
        /// Raw is displayed as Direct PDF.
        /// </summary>
        [Description("Direct PDF")]
        Raw,

        [Description("PDF Viewer")]
        PdfViewer,

        [Description("Direct Print")]
        DirectPrint,
    }
}
