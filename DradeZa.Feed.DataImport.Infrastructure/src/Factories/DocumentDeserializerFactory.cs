/*
 * Resolves the deserializer for a detected document type from the SimpleInjector container, keyed
 * by the runtime class of the document type object. For an object of class FooType it asks for
 * IBaseDocumentDeserializer<FooType>, and a null document type gives null.
 */
using EnsureThat;
using SimpleInjector;
using DradeZa.Feed.DataImport.Infrastructure.Exceptions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Infrastructure.Factories
{
    public class DocumentDeserializerFactory : IBaseDocumentDeserializerFactory
    {
        private readonly Container _container;

        public DocumentDeserializerFactory(Container container)
        {
            Ensure.That(container, "container").IsNotNull();

            _container = container;
        }

        /// <summary>
        /// The runtime type rather than TDocumentType picks the registration. GetInstance throws
        /// when nothing is registered for that service, and the result is then cast to
        /// IBaseDocumentDeserializer&lt;TDocumentType&gt;.
        /// </summary>
        public IBaseDocumentDeserializer<TDocumentType> GetDocumentDeserializer<TDocumentType>(TDocumentType documentType)
            where TDocumentType : IBaseDocumentType
        => documentType == null
            ? null
            : (IBaseDocumentDeserializer<TDocumentType>)_container.GetInstance(typeof(IBaseDocumentDeserializer<>).MakeGenericType(documentType.GetType()));
    }
}
