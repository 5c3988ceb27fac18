/*
 * Declares detection of a document from its file name and header text.
 */
namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    public interface IBaseDocumentDetector
    {
        IBaseDocumentDetectionResult Detect(string fileName, string header);
    }
}
