/*
 * Resolves a document's importer from the Simple Injector container by closing IDocumentImporter<>
 * over the document's runtime type.
 */
using SimpleInjector;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;

namespace DradeZa.Feed.DataImport.Factories;

public class DocumentImportFactory: IBaseDocumentImportFactory
{
    private readonly Container _container;

    public DocumentImportFactory(Container container)
    {
        _container = container;
    }

    public IBaseDocumentImporter? GetDocumentImporter<TDocumentType>(TDocumentType documentType)
        where TDocumentType : IBaseDocumentType
    {
        if (documentType == null)
            return null;

        // GetType is used instead of TDocumentType, so a document passed as IBaseDocumentType
        // still reaches the importer for its concrete class.
        var genericType = typeof(IDocumentImporter<>).MakeGenericType(documentType.GetType());
        return (IBaseDocumentImporter)_container.GetInstance(genericType);
    }
}
