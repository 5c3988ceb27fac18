namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    /// <summary>
    /// A generic importer interface which improves the dynamic loading of dlls.
    /// </summary>
    public interface IBaseDocumentImporter<in TDocumentType> : IBaseDocumentImporter where TDocumentType : IBaseDocumentType
    {
        /// <summary>
        /// Updates the specified document within the concrete implementation of the business logic store (importer).
        /// </summary>
        /// <param name="document">The concrete TDocumentType framework (odf) instance.</param>
        IBaseDocumentImportResult ImportDocument(TDocumentType document);
    }
}
