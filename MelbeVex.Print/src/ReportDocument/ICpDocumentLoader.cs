/*
 * Builds a CpDocument from a string, or a Document from a file path.
 */
using CPDocument.Next;

namespace MelbeVex.Print.ReportDocument
{
    public interface ICpDocumentLoader
    {
        CpDocument CpDocumentFromByteArray(string cp);

        Document CpDocumentFromFile(string path);
    }
}
