/*
 * Persists documents in three ways. Either document type can be saved, a CpDocument can be stored
 * to a database with its request and returns an int, and a CpDocument can be serialized to a
 * string.
 */
using CPDocument.Next;
using ServiceContracts;

namespace MelbeVex.Print.ReportDocument
{
    public interface ICpDocumentSaver
    {
        void SaveCpDocument(CpDocument document);
        void SaveCpDocument(Document document);
        int SaveCpDocumentToDataBase(CpDocument document, Request createPdfRequest);
        string SerializeCpDocument(CpDocument cpDocument);
    }
}
