/*
 * Resolves the importer for a document from the dependency container. The document's runtime type
 * closes IBaseDocumentImporter<>, the container supplies that service, and it is returned through
 * the non-generic interface.
 */
using SimpleInjector;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Infrastructure.Factories
{
    /// <summary>
    /// Factory that builds an instance of a corresponding object to a document
    /// </summary>
    public class BaseDocumentImportFactory : IBaseDocumentImportFactory
    {
        private readonly Container _container;

        public BaseDocumentImportFactory(Container container)
        {
            _container = container;
        }

        public IBaseDocumentImporter GetDocumentImporter<TDocumentType>(TDocumentType documentType) where TDocumentType :IBaseDocumentType
        {
            if (documentType == null)
            {
                // A null document returns null without any container lookup.
                return null;
            }

            // GetType() is used rather than TDocumentType, so a document of runtime type X passed
            // as IBaseDocumentType still resolves IBaseDocumentImporter<X>.
            var importerType = typeof(IBaseDocumentImporter<>).MakeGenericType(documentType.GetType());
            return (IBaseDocumentImporter)_container.GetInstance(importerType);
        }
    }
}
