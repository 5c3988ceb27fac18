using DradeZa.Feed.DataImport.Infrastructure.Exceptions;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    /// <summary>
    /// Stores a parsed document in the business logic of one implementation.
    /// </summary>
    public interface IBaseDocumentImporter
    {
        /// <summary>
        /// Updates the specified document within the concrete implementation of the business logic store (importer).
        /// </summary>
        /// <typeparam name="TDocumentType">The document type (invoke typeof(DocType).</typeparam>
        /// <param name="document">The concrete TDocumentType framework (odf) instance.</param>
        IBaseDocumentImportResult ImportDocument<TDocumentType>(IBaseDocumentType document) where TDocumentType : IBaseDocumentType;

        /// <summary>
        /// Sets the exceptionStore
        /// </summary>
        void RegisterExceptionCollector(ExceptionCollector exceptionCollector);

        /// <summary>
        /// Gets or sets the discipline used as context.
        /// </summary>
        IDiscipline DisciplineContext { get; set; }

        /// <summary>
        /// Sets or gets indication of the ability to be optimized for sports
        /// </summary>
        bool IsSportSpecific { get; set; }

    }
}
