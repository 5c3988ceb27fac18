/*
 * Carries the outcome of importing one document. Success defaults to true, metadata is always
 * created, and Fail builds an unsuccessful result with a description and no Document.
 */
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Infrastructure.Models
{
    public class BaseDocumentImportResult : IBaseDocumentImportResult
    {
        public BaseDocumentImportResult()
        {
            ImportMetaData = new DocumentImportMetaData();
        }

        /// <summary>
        /// Chains to the parameterless constructor so ImportMetaData is set here too.
        /// </summary>
        public BaseDocumentImportResult(IBaseDocumentType document) : this()
        {
            Document = document;
        }

        public bool Success { get; set; } = true;
        public IBaseDocumentType Document { get; }
        public string ErrorDescription { get; set; }
        public IBaseDocumentImportMetaData ImportMetaData { get; }

        public static IBaseDocumentImportResult Fail(string errorDescription)
        {
            return new BaseDocumentImportResult
            {
                Success = false,
                ErrorDescription = errorDescription
            };
        }
    }
}
