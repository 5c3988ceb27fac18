/*
 * Declares a factory that returns an importer for a given document type instance.
 */
namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    public interface IBaseDocumentImportFactory
    {
        IBaseDocumentImporter GetDocumentImporter<TDocumentType>(TDocumentType documentType) where TDocumentType : IBaseDocumentType;
    }
}
