/*
 * Declares an import outcome: the document, a success flag, error text and import metadata, all
 * read-only.
 */
namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    public interface IBaseDocumentImportResult
    {
        IBaseDocumentType Document { get; }

        bool Success { get; }

        string ErrorDescription { get; }

        IBaseDocumentImportMetaData ImportMetaData { get; }
    }
}
