/*
 * Builds a CreatePdfResponse from a print table, a CpDocument and an id. It also derives the
 * response comment and message strings from a document.
 */
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.PdfHelper
{
    public interface IResponseDataCreator
    {
        CreatePdfResponse SetPdfResponseData(PrintTable printTable, CpDocument cpDocument, int currentId);
        string SetResponseComment(CpDocument document);
        string SetResponseMessage(CpDocument document);
    }
}
