/*
 * Reports detection success, which is settable, and the detected document, which is read-only.
 */
namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    public interface IBaseDocumentDetectionResult
    {
        bool Success { get; set; }

        IBaseDocumentType Instance { get; }
    }
}
