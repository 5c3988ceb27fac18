using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Print.Extensions;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.PdfHelper
{
    /// <summary>
    /// Builds the answer to a PDF request from the saved report document: its codes, version,
    /// flags, comment and message, the document itself and the PDF the list tool renders from it.
    /// </summary>
    public class ResponseDataCreator : IResponseDataCreator
    {
        public IOrisToReportNames OrisToReportNames { get; set; }
        public IPdfCreator PdfCreator { get; set; }
        public IPdfFileNameCreator PdfFileNameCreator { get; set; }

        public CreatePdfResponse SetPdfResponseData(PrintTable printTable, CpDocument cpDocument, int currentId)
        {
            printinfo printInfo = cpDocument.printinfo?.FirstOrDefault() ?? new printinfo();
            config config = cpDocument.config?.FirstOrDefault() ?? new config();
            int.TryParse(printInfo.p_Version, out int version);
            int.TryParse(printInfo.p_Correction, out int correction);
            Enum.TryParse(config.ResizeBy, out ReportResizeBy resizeBy);

            string cpFilePath = cpDocument.GetCpFilePath();
            var response = new CreatePdfResponse
            {
                PrintThat = printTable,
                CurrentPdfId = currentId,
                OrisCode = printInfo.p_ORIS_Code,
                ResultSystemCode = printInfo.p_RSC_Code,
                Version = version,
                Correction = correction,
                TestFlag = config.yn_testreport == "y",
                RevisedFlag = config.yn_corrected == "y",
                ResizeBy = resizeBy,
                IsFontResizeable = printTable.IsFontResizeable(),
                Comment = SetResponseComment(cpDocument),
                Message = SetResponseMessage(cpDocument),
                CpData = File.ReadAllBytes(cpFilePath),
                PdfData = PdfCreator.CreatePdf(cpFilePath, true)
            };
            // Spaces are left out of the report title in file names.
            string reportName = OrisToReportNames.GetReportNameFrom(printInfo.p_ORIS_Code).Replace(" ", "");
            response.Name = reportName;
            response.PdfFileName = PdfFileNameCreator.GenerateFilename(printInfo.p_RSC_Code, reportName);
            response.PdfFileNameWithVersion = PdfFileNameCreator.GenerateFilename(printInfo.p_RSC_Code, reportName, version, correction);
            return response;
        }

        /// <summary>
        /// The note lines, one a line (CRLF), as the request's comment gave them.
        /// </summary>
        public string SetResponseComment(CpDocument document)
        {
            return JoinLines(document.notes?.Select(note => note.N_Txt));
        }

        /// <summary>
        /// The message lines, one a line (CRLF), as the request's message gave them.
        /// </summary>
        public string SetResponseMessage(CpDocument document)
        {
            return JoinLines(document.message?.Select(message => message.Text));
        }

        private static string JoinLines(IEnumerable<string> lines)
        {
            return lines == null ? string.Empty : string.Join("\r\n", lines.Where(line => line != null));
        }
    }
}
