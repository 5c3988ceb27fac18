/*
 * Loads the stored reports for one table and one selection and returns them newest first as DTOs.
 * Which id in the request is set decides the query level, and the rows are read inside a
 * transaction that is then rolled back. ToPdfMessageDto then fills in comment, message and flags
 * from each stored document.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Print;
using MelbeVex.Print.ReportDocument;
using NHibernate;
using ServiceContracts.Print;

namespace MelbeVex.Print
{
    public partial class PrintHub
    {
        /// <summary>
        /// Lists the stored reports of the requested table for the narrowest selection the request
        /// carries (segment, then category, then competition), newest version and correction first.
        /// The first entry is the latest report.
        /// </summary>
        public GetLastReportResponse GetReportHistory(GetLastReportRequest request)
        {
            // Stored reports are keyed by the ORIS code string, so the table is mapped to that
            // code before querying.
            string orisCode = Mapper.Map<string>(request.PrintTable);
            List<PdfMessage> pdfMessages;
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                // A positive SegmentId wins even when CategoryId is also set; the competition
                // query runs whenever neither id is positive.
                if (request.SegmentId > 0)
                {
                    pdfMessages = session.QueryOver<PdfMessageSegment>()
                        .Where(x => x.Segment.Id == request.SegmentId)
                        .And(x => x.OrisCode == orisCode)
                        .List<PdfMessage>().ToList();
                }
                else if (request.CategoryId > 0)
                {
                    pdfMessages = session.QueryOver<PdfMessageCategory>()
                        .Where(x => x.Category.Id == request.CategoryId)
                        .And(x => x.OrisCode == orisCode)
                        .List<PdfMessage>().ToList();
                }
                else
                {
                    pdfMessages = session.QueryOver<PdfMessageCompetition>()
                        .Where(x => x.CompetitionEventId == request.CompetitionId)
                        .And(x => x.OrisCode == orisCode)
                        .List<PdfMessage>().ToList();
                }
                // Only reads happen, so nothing is committed. The ToList calls have already loaded
                // the rows before the session closes.
                transaction.Rollback();
            }

            // Example: version 2 with correction 0 sorts before version 1 with correction 3. When
            // version and correction are equal, the higher Id comes first.
            List<PdfMessageDto> history = pdfMessages
                .OrderByDescending(x => x.Version)
                .ThenByDescending(x => x.Correction)
                .ThenByDescending(x => x.Id)
                .Select(ToPdfMessageDto)
                .ToList();
            // With no stored reports, LatestReport is null and the history is empty.
            return new GetLastReportResponse
            {
                LatestReport = history.FirstOrDefault(),
                SortedReportHistory = history
            };
        }

        private PdfMessageDto ToPdfMessageDto(PdfMessage pdfMessage)
        {
            var dto = new PdfMessageDto
            {
                Id = pdfMessage.Id,
                Correction = pdfMessage.Correction,
                CpContent = pdfMessage.CpContent,
                OrisCode = pdfMessage.OrisCode,
                PublishedState = pdfMessage.PublishedState,
                Version = pdfMessage.Version
            };
            // Comment, message and flags live only in the stored document.
            CpDocument cpDocument = CpDocumentLoader.CpDocumentFromByteArray(pdfMessage.CpContent);
            // If the content can't be read into a document, the DTO keeps only the stored columns,
            // with Comment and Message unset and both flags false.
            if (cpDocument == null) return dto;
            dto.Comment = ResponseDataCreator.SetResponseComment(cpDocument);
            dto.Message = ResponseDataCreator.SetResponseMessage(cpDocument);
            // A missing or empty config list counts as false, and only the exact string y sets a
            // flag.
            dto.IsTest = cpDocument.config?.FirstOrDefault()?.yn_testreport == "y";
            dto.IsRevised = cpDocument.config?.FirstOrDefault()?.yn_corrected == "y";
            return dto;
        }
    }
}
