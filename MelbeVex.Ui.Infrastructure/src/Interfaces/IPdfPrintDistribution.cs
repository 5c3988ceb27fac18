/*
 * Contract for printing a list of created PDFs, with an optional printer name that defaults to
 * empty.
 */
using System.Collections.Generic;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Infrastructure.Interfaces
{
    public interface IPdfPrintDistribution
    {
        void Print(IList<CreatePdfResponse> pdfList, string printerName = "");
    }
}
