/*
 * Sends a PDF described by a request and returns a SendPdfResponse.
 */
using ServiceContracts.Print;

namespace MelbeVex.Print.PdfHelper
{
    public interface IPdfSender
    {
        SendPdfResponse SendPdf(SendPdfRequest sendPdfRequest);
    }
}
