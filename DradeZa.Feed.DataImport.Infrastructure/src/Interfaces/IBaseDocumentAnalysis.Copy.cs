/*
 * Declares detection of a document's type from its file name and data stream.
 */
using System.IO;

namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    public interface IBaseDocumentAnalysis
    {
        IBaseDocumentType DetectDocumentType(string fileName, Stream documentData);
    }
}
