/*
 * Asks for the latest report of one print table within a segment, category and competition. It
 * returns that report together with a sorted history of PdfMessageDto entries.
 */
using System.Collections.Generic;

namespace ServiceContracts.Print
{
    public class GetLastReportRequest : Request
    {
        public PrintTable PrintTable { get; set; }
        public int SegmentId { get; set; }
        public int CategoryId { get; set; }
        public int CompetitionId { get; set; }
    }

    public class GetLastReportResponse:Response
    {
        public PdfMessageDto LatestReport { get; set; }
        public List<PdfMessageDto> SortedReportHistory { get; set; }
    }
}
